/*
 * Turns page-range text such as "1-3,7,9-" into a list of inclusive 1-based runs, each checked
 * against a known page count. Parse builds the runs in input order, GetCount adds up their
 * lengths, and GetPagesIndexes walks them as zero-based indexes. Overlapping or repeated runs are
 * not merged, so those pages are counted and yielded more than once.
 */
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
    public class PageRange
    {
        /// <summary>
        /// Inclusive span of 1-based pages; for "4-6", PageCount is (6-4)+1 = 3.
        /// </summary>
        public struct PageRangeRun
        {
            public PageRangeRun(int startNumber, int endNumber)
            {
                this.StartNumber = startNumber;
                this.EndNumber = endNumber;
            }

            public int StartNumber { get; }

            public int EndNumber { get; }

            public int PageCount
            {
                get
                {
                    return (this.EndNumber - this.StartNumber) + 1;
                }
            }
        }

        List<PageRangeRun> runs = new List<PageRangeRun>();

        public PageRange()
        {

        }

        public List<PageRangeRun> Runs
        {
            get
            {
                return this.runs;
            }
        }

        public IEnumerable<int> GetPagesIndexes()
        {
            foreach (var run in this.Runs)
            {
                for (var i = run.StartNumber; i <= run.EndNumber; i++)
                {
                    // Turns the 1-based page number into a zero-based index, so the run 2..4
                    // yields 1, 2, 3.
                    yield return i - 1;
                }
            }
        }

        public int GetCount()
        {
            var count = 0;
            foreach (var run in this.Runs)
            {
                count += run.PageCount;
            }
            return count;
        }

        /// <summary>
        /// Returns null rather than throwing when an item is out of range, is not a number, or
        /// value is null, because the catch below takes every exception.
        /// </summary>
        public static PageRange Parse(string value, int pageCount)
        {
            try
            {
                var range = new PageRange();

                var pages = value.Trim().Split(',');
                foreach (var rangeText in pages)
                {
                    if (!string.IsNullOrWhiteSpace(rangeText))
                    {
                        var rangeEnds = rangeText.Split('-');
                        // A missing start, as in "-3", means page 1.
                        int iStart = 1;
                        if (!string.IsNullOrWhiteSpace(rangeEnds[0]))
                        {
                            iStart = int.Parse(rangeEnds[0]);
                        }
                        if (iStart > pageCount || iStart < 1)
                        {
                            return null;
                        }
                        var iEnd = iStart;
                        // Anything after a second dash, as in "1-2-3", is ignored.
                        if (rangeEnds.Length > 1)
                        {
                            if (!string.IsNullOrWhiteSpace(rangeEnds[1]))
                            {
                                iEnd = int.Parse(rangeEnds[1]);
                            }
                            else
                            {
                                // A trailing dash, as in "5-", runs to the last page, so with
                                // pageCount 10 it gives 5..10.
                                iEnd = pageCount;
                            }
                        }
                        if (iEnd > pageCount || iEnd < iStart)
                        {
                            return null;
                        }
                        range.Runs.Add(new PageRangeRun(iStart, iEnd));
                    }
                }

                return range;
            }
            catch
            {
                return null;
            }
        }
    }
}
