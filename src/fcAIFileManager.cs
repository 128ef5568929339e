/*
 * Caches fcAIFileInfo objects by file name in a singleton. The first request for a name loads it,
 * and later requests return the same object. A failed load is not cached, so it returns null and
 * is tried again on every call.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcAIFileManager : fcSingleton<fcAIFileManager>
{
    Dictionary<string, fcAIFileInfo> _ai_list = new Dictionary<string, fcAIFileInfo>();

    public fcAIFileInfo Load( string file_name )
    {
        fcAIFileInfo ai_file = null;
        if( _ai_list.TryGetValue( file_name, out ai_file ) == true )
        {
            return ai_file;           
        }

        ai_file = new fcAIFileInfo();
        if( ai_file.Load( file_name ) == false )
        {
            return null;    
        }

        _ai_list.Add( file_name, ai_file );

        return ai_file;
    }

}
