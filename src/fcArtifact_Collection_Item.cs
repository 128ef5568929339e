/*
 * Groups up to six item info records for one collection entry, one per grade, and orders entries
 * by a key taken from the first grade that has a record. SetInfoItem and GetInfoItem map each of
 * six grade values to its own field. Any other grade is ignored on set and yields null on get.
 * GetStartKey feeds SortByKey, so sorting depends on which records have been set.
 */
using UnityEngine;
using System.Collections.Generic;

public class fcArtifact_Collection_Item{
    fcDataInfoItem _common;
    fcDataInfoItem _rare;
    fcDataInfoItem _epic;
    fcDataInfoItem _legend;
    fcDataInfoItem _fiveStar;
    fcDataInfoItem _sixStar;

    public fcArtifact_Collection_Item(){
        _common = null;
        _rare = null;
        _epic = null;
        _legend = null;
        _fiveStar = null;
        _sixStar = null;
    }

    public fcDataInfoItem GetInfoItem(fcE_ITEM_GRADE grade){
                
        if (grade == fcE_ITEM_GRADE.Grade_C) {
            return _common;
        }else if (grade == fcE_ITEM_GRADE.Grade_B) {
            return _rare;
        }else if (grade == fcE_ITEM_GRADE.Grade_A) {
            return _epic;
        }else if (grade == fcE_ITEM_GRADE.Grade_R) {
            return _legend;
        }else if (grade == fcE_ITEM_GRADE.Grade_SR) {
            return _fiveStar;
        }else if (grade == fcE_ITEM_GRADE.Grade_SSR) {
            return _sixStar;
        }

        return null;
    }

    public int GetStartKey() {
        // Tries the enum values 0 through 5 in order and returns the key of the first record that
        // is set. Which grades those are depends on the enum's numeric values. Returns 0 when no
        // record is set.
        for (int i = 0; i < 6; i++) {
            if(GetInfoItem((fcE_ITEM_GRADE)i) != null) {
                return GetInfoItem((fcE_ITEM_GRADE)i)._key;
            }
        }

        return 0;
    }

    public void SetInfoItem(fcE_ITEM_GRADE grade, fcDataInfoItem info_item){
        
        if (grade == fcE_ITEM_GRADE.Grade_C) {
            _common = info_item;
        }else if (grade == fcE_ITEM_GRADE.Grade_B) {
            _rare = info_item;
        }else if (grade == fcE_ITEM_GRADE.Grade_A) {
            _epic = info_item;
        }else if (grade == fcE_ITEM_GRADE.Grade_R) {
            _legend = info_item;
        }else if (grade == fcE_ITEM_GRADE.Grade_SR) {
            _fiveStar = info_item;
        }else if (grade == fcE_ITEM_GRADE.Grade_SSR) {
            _sixStar = info_item;
        }
    }

    public class SortByKey : IComparer<fcArtifact_Collection_Item> {
        public SortByKey() { }

        /// <summary>
        /// Sorts ascending by start key. A start key of 100 against 200 gives -1, so an entry with
        /// no records (key 0) sorts before every entry with a positive key.
        /// </summary>
        public int Compare(fcArtifact_Collection_Item a, fcArtifact_Collection_Item b) {
            if (a.GetStartKey() > b.GetStartKey())
                return 1;

            if (a.GetStartKey() < b.GetStartKey())
                return -1;

            return 0;
        }
    }
}
