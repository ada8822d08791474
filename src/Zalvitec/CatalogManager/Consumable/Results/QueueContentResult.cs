/*
 * Result carrying queue content strings; on failure Content is an empty list rather than null, so
 * callers can enumerate it without checking Success first.
 */
using System.Collections.Generic;

namespace Zalvitec.CatalogManager.Consumable.Results
{
    public class QueueContentResult : Result
    {
        IEnumerable<string> content;
        public QueueContentResult(IEnumerable<string> content)
        {
            this.content = content;
        }

        public QueueContentResult(string errorMessage) :
            base (errorMessage)
        {
            this.content = new List<string>();
        }

        public IEnumerable<string> Content
        {
            get
            {
                return content;
            }
        }
   }
}
