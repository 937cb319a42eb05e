/*
 * Builds the list of pager entries for one page of results. GetPaging first clamps NowPage into
 * the valid range, then adds first and previous links, a window of at most PageNumber numbered
 * pages with ellipsis markers where pages are skipped, and finally next and last links.
 * GetPageCount derives the page total from Totalcount and PageSize, and GetPageNumberStr marks the
 * current page inside the window. GetPaging writes back to NowPage, PageSize and the three
 * window-size properties, so they hold the clamped and derived values after a call. PageInfo
 * carries one entry's page index and kind, and ellipsis entries use index 0.
 */
using System.Collections.Generic;

/// <summary>
/// 分页类
/// </summary>
public class Paging
{
    #region 分页主方法

    /// <summary>
    /// 返回页码信息
    /// </summary>
    /// <returns></returns>
    public List<PageInfo> GetPaging()
    {
        List<PageInfo> list = new List<PageInfo>();
        if (NowPage <= 0) NowPage = 1;
        // With Totalcount 0, GetPageCount returns 0 and this raises it to 1, so NowPage is clamped
        // to page 1 rather than 0.
        int pagecount = System.Math.Max(GetPageCount(), 1); //没有记录时也有第1页
        if (NowPage > pagecount) NowPage = pagecount;
        if (NowPage != 1)
        {
            list.Add(new PageInfo() { PageIndex = 1, PageType = PageType.首页 });
            list.Add(new PageInfo() { PageIndex = NowPage - 1, PageType = PageType.上一页 });
        }
        // When there are few enough pages, all of them are listed with no ellipsis.
        if (pagecount <= PageNumber)
        {
            for (int i = 1; i <= pagecount; i++)
                GetPageNumberStr(list, i);
        }
        else
        {
            // Splits the window around the current page. An odd PageNumber of 5 gives LeftTwo 2
            // and Right 2, so page 6 shows 4..8; an even 6 gives LeftTwo 3 and Right 2, a window
            // of NowPage-3..NowPage+2. LeftOne is the point past which the first pages are hidden.
            if (PageNumber % 2 != 0)
            {
                LeftPageNumberOne = PageNumber / 2 + 1;
                LeftPageNumberTwo = PageNumber / 2;
                RightPageNumber = PageNumber / 2;
            }
            else
            {
                LeftPageNumberOne = PageNumber / 2 + 1;
                LeftPageNumberTwo = PageNumber / 2;
                RightPageNumber = PageNumber / 2 - 1;
            }
            // Middle case, for example PageNumber 5, 10 pages and NowPage 6: 6 > 3 and 6 < 8, so
            // the output is ellipsis, 4..8, ellipsis.
            if (NowPage > LeftPageNumberOne && NowPage < pagecount - RightPageNumber)
            {
                list.Add(new PageInfo() { PageIndex = 0, PageType = PageType.省略号 });
                for (int i = NowPage - LeftPageNumberTwo; i <= NowPage + RightPageNumber; i++)
                    GetPageNumberStr(list, i);
                list.Add(new PageInfo() { PageIndex = 0, PageType = PageType.省略号 });
            }
            else if (NowPage >= pagecount - RightPageNumber)
            {
                // Near the end, for example NowPage 8 of 10 with PageNumber 5, the last five pages
                // 6..10 follow a leading ellipsis.
                list.Add(new PageInfo() { PageIndex = 0, PageType = PageType.省略号 });
                for (int i = pagecount - PageNumber + 1; i <= pagecount; i++)
                    GetPageNumberStr(list, i);
            }
            else
            {
                // Near the start, for example NowPage 3, pages 1..PageNumber are followed by a
                // trailing ellipsis.
                for (int i = 1; i <= PageNumber; i++)
                    GetPageNumberStr(list, i);
                list.Add(new PageInfo() { PageIndex = 0, PageType = PageType.省略号 });
            }
        }
        if (NowPage != pagecount)
        {
            list.Add(new PageInfo() { PageIndex = NowPage + 1, PageType = PageType.下一页 });
            list.Add(new PageInfo() { PageIndex = pagecount, PageType = PageType.末页 });
        }
        return list;
    }

    /// <summary>
    /// 添加页码信息
    /// </summary>
    /// <param name="list">页码信息</param>
    /// <param name="i">页码数</param>
    public void GetPageNumberStr(List<PageInfo> list, int i)
    {
        if (i == NowPage) list.Add(new PageInfo() { PageIndex = i, PageType = PageType.当前页 });
        else list.Add(new PageInfo() { PageIndex = i, PageType = PageType.默认 });
    }

    #endregion

    #region 返回页码总数

    /// <summary>
    /// 返回页码总数
    /// </summary>
    /// <returns></returns>
    public int GetPageCount()
    {
        // A zero PageSize is replaced by 20 before dividing, and the property keeps 20 afterwards.
        // The division rounds up: 45 records at 20 per page gives 2 remainder 5, so 3 pages.
        if (PageSize == 0) PageSize = 20;
        if (Totalcount % PageSize == 0) return Totalcount / PageSize;
        else return Totalcount / PageSize + 1;
    }

    #endregion

    #region 变量

    /// <summary>
    /// 当前页
    /// </summary>
    public int NowPage { get; set; }

    /// <summary>
    /// 每页面显示记录数
    /// </summary>
    public int PageSize { get; set; }

    /// <summary>
    /// 总记录数
    /// </summary>
    public int Totalcount { get; set; }

    /// <summary>
    /// 分页显示的最多页码数
    /// </summary>
    public int PageNumber { get; set; }

    /// <summary>
    /// 左一页码数
    /// </summary>
    public int LeftPageNumberOne { get; set; }

    /// <summary>
    /// 左二页码数
    /// </summary>
    public int LeftPageNumberTwo { get; set; }

    /// <summary>
    /// 右页码数
    /// </summary>
    public int RightPageNumber { get; set; }

    #endregion
}

/// <summary>
/// 页码信息类
/// </summary>
public class PageInfo
{
    /// <summary>
    /// 页码数
    /// </summary>
    public int PageIndex
    {
        get; set;
    }

    /// <summary>
    /// 页码类型
    /// </summary>
    public PageType PageType
    {
        get; set;
    }
}
