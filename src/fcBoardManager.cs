/*
 * Keeps the client-side state of a post board: the user's own post, a best-post list and the
 * current page of regular posts, plus the article number used to ask for the next page.
 * AddBestBoard and AddBoard replace their lists wholesale with what they are given, and Clear
 * empties all of it.
 */
using System.Collections.Generic;

/////////////////////////////////////////////////////////////////////////
// 게시판 관리자

public class fcBoardManager : fcSingleton<fcBoardManager>
{
    //-----------------------------------------------------------
    // 멤버변수
    Evaluation _my_board;
    System.Collections.Generic.List<Evaluation> _best_board = new System.Collections.Generic.List<Evaluation>();
    System.Collections.Generic.List<Evaluation> _board_list = new System.Collections.Generic.List<Evaluation>();

    /// <summary>
    /// Set by AddBoard from the last article of a page longer than 10 items, otherwise reset to 0.
    /// </summary>
    long _last_article_no = 0; // 마지막 게시판 번호

    //-----------------------------------------------------------
    // 프로퍼티
    public Evaluation p_my_board
    {
        get { return _my_board; }
        set { _my_board = value; }
    }

    /// <summary>
    /// Returns the live list rather than a copy, and AddBestBoard refills this same instance, so
    /// callers holding it see later updates.
    /// </summary>
    public System.Collections.Generic.List<Evaluation> p_best_board
    {
        get { return _best_board; }
    }

    public System.Collections.Generic.List<Evaluation> p_board_list
    {
        get { return _board_list; }
    }

    public long p_last_article_no
    {
        get { return _last_article_no; }
        set { _last_article_no = value; }
    }

    //---------------------------------------------------------------
    // 멤버 함수
    public void Clear()
    {
        _my_board = null;
        _best_board.Clear();
        _board_list.Clear();
    }


    // 베스트 게시판
    public void AddBestBoard(System.Collections.Generic.List<Evaluation> list) {

        _best_board.Clear();
        _best_board.AddRange(list);
    }

    // 일반 게시판
    public void AddBoard(System.Collections.Generic.List<Evaluation> list)
    {

        // Example: a page of 11 posts ending with article 500 stores 500; a page of 10 or fewer
        // posts stores 0.
        if (list.Count > 10)
        {
            _last_article_no = list[list.Count - 1].ArticleNo;
        }
        else
        {
            _last_article_no = 0;
        }

        // 10은 마지막으로 받은 페이지를 다시 받아와서 생기는 중복 데이터를 제거
        if (list.Count > 0)
        {
            // Only the first incoming item is checked against the previous page, and a match is
            // removed from the caller's own list. Example: old page ending with article 41, new
            // page starting 41, 40 keeps 40 onward.
            Evaluation item_get = _board_list.Find(item => item.ArticleNo == list[0].ArticleNo);
            if (item_get != null)
            {
                list.RemoveAt(0);
            }
        }


        // The board holds one page at a time: the old page is dropped, not appended to.
        _board_list.Clear();
        _board_list.AddRange(list);
    }

    public void UpdateMyPost(bool write)
    {
        if (_checkUI() != true)
        {
            return;
        }
    }

    // 추천 갱신
    public void UpdateRecommand(long artcle_no, short count)
    {
        if (_checkUI() != true)
        {
            return;
        }
    }



    public void ResetItems()
    {
        if (_checkUI() != true)
        {
            return;
        }
    }

    public void MoreItems()
    {
        if (_checkUI() != true)
        {
            return;
        }
    }


    // 보드 체크
    bool _checkUI()
    {
        return true;
    }
}
