// Stand-in for the PagedList and PagedList.Mvc packages, which are not served here:
// only the members that Teldazo.Web calls, paging a query for real and writing its pager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace PagedList
{
    public interface IPagedList : IEnumerable
    {
        int PageNumber { get; }
        int PageCount { get; }
        int TotalItemCount { get; }
        int FirstItemOnPage { get; }
        int LastItemOnPage { get; }
    }

    public class PagedList<T> : List<T>, IPagedList
    {
        public PagedList(IQueryable<T> source, int pageNumber, int pageSize)
        {
            TotalItemCount = source.Count();
            PageNumber = pageNumber;
            // In this stub a pageSize of 0 divides by zero and a pageNumber below 1 is not
            // refused; the PagedList library throws ArgumentOutOfRangeException for either value
            // below 1.
            PageCount = (TotalItemCount + pageSize - 1) / pageSize;
            AddRange(source.Skip((pageNumber - 1) * pageSize).Take(pageSize));
            FirstItemOnPage = Count == 0 ? 0 : (pageNumber - 1) * pageSize + 1;
            LastItemOnPage = Count == 0 ? 0 : FirstItemOnPage + Count - 1;
        }

        public int PageNumber { get; private set; }
        public int PageCount { get; private set; }
        public int TotalItemCount { get; private set; }
        public int FirstItemOnPage { get; private set; }
        public int LastItemOnPage { get; private set; }
    }

    public static class PagedListExtensions
    {
        public static PagedList<T> ToPagedList<T>(this IQueryable<T> source, int pageNumber, int pageSize)
        {
            return new PagedList<T>(source, pageNumber, pageSize);
        }
    }
}

namespace PagedList.Mvc
{
    public class PagedListRenderOptions
    {
        public string ItemSliceAndTotalFormat { get; set; }
        public bool DisplayItemSliceAndTotal { get; set; }
    }

    public static class HtmlHelperExtensions
    {
        /// <summary>
        /// This stub writes every page number, with no previous or next links and no cap on the
        /// number of links, unlike the library's pager.
        /// </summary>
        public static IHtmlString PagedListPager(this HtmlHelper html, IPagedList list, Func<int, string> generatePageUrl, PagedListRenderOptions options)
        {
            var pager = new StringBuilder("<ul class=\"pagination\">");
            for (int page = 1; page <= list.PageCount; page++)
                pager.AppendFormat("<li{0}><a href=\"{1}\">{2}</a></li>", page == list.PageNumber ? " class=\"active\"" : "",
                    HttpUtility.HtmlAttributeEncode(generatePageUrl(page)), page);
            if (options.DisplayItemSliceAndTotal)
                pager.AppendFormat("<li>{0}</li>", HttpUtility.HtmlEncode(string.Format(options.ItemSliceAndTotalFormat,
                    list.FirstItemOnPage, list.LastItemOnPage, list.TotalItemCount)));
            return new HtmlString(pager.Append("</ul>").ToString());
        }
    }
}
