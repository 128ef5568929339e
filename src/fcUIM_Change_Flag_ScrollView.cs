/*
 * Fills a scrolling list with one item per entry of the Flag data table, sorted by key, and marks
 * the entry whose key equals a given country code. The list is built only once. Later calls only
 * move the highlight across the existing items and update the selection field, which the flag
 * window reads and replaces when a flag is picked.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcUIM_Change_Flag_ScrollView : fcUIScrollView 
{
  private List< fcUIM_Change_Flag_Item > _items = new List< fcUIM_Change_Flag_Item >();

  private fcUIM_Change_Flag_Item _select_item;
  public fcUIM_Change_Flag_Item p_select_item 
  {
      get { return _select_item; }
      set { _select_item = value; }
  }

	public void CreateFlag( int country_code ) 
	{
      // On this reuse path items are never rebuilt, and the highlight pass runs only when some
      // item is already selected.
      if( _items.Count > 0 )
      {
          if( _select_item != null )
          {
            foreach( fcUIM_Change_Flag_Item item in _items )
            {
                if( item.p_country_code != country_code )
                {
                    item.SetSelectUI( false );         
                }
                else
                {
                    item.SetSelectUI( true );
                    _select_item = item;
                }
            }
          }
        return;
      }

      DeleteItemAll();
		
      List< fcDataInfoFlag > flag_list = new List<fcDataInfoFlag>();  
      foreach( fcDataInfoBase data_base in fcSingleton<fcDataManager>.Instance._data_list[ (int)fcE_DATAINFO_TYPE.Flag ].Values )
      {
         fcDataInfoFlag data = data_base as fcDataInfoFlag;
          
          flag_list.Add( data );
      }
      flag_list.Sort( delegate( fcDataInfoFlag x, fcDataInfoFlag y )
                      {
                          // Sorts ascending by key, e.g. keys 5, 2, 9 become 2, 5, 9.
                          if( x._key < y._key ) return -1;
                          else if( x._key > y._key ) return 1;
                          else return 0;
                      } );

      foreach( fcDataInfoFlag flag in flag_list )
      {
          fcUIM_Change_Flag_Item item = AddItem< fcUIM_Change_Flag_Item >( "UIM_FlagItem" );
          item.SetData( flag );
          
          if( flag._key == country_code )
          {
              item.SetFlag();
              _select_item = item;
          }
          
          _items.Add( item );
      }

      SetPivot( UIWidget.Pivot.Top );
	}
}
