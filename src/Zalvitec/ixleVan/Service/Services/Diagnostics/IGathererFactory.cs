/*
 * Declares a contract whose methods each return a list of entries pairing an integer with a
 * string-producing callback, so text is computed only when a caller invokes it.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.BugReport;

namespace Zalvitec.ixleVan.Service.Services.Diagnostics
{
    public interface IGathererFactory
    {
        List<KeyValuePair<int, Func<string>>> GetMachineInfoGatherers();

        List<KeyValuePair<int, Func<string>>> GetServiceInstallInfoGatherers();

        List<KeyValuePair<int, Func<string>>> GetIxleVanDataInfoGatherers();

        /// <summary>
        /// Unlike the other methods, this one takes answers keyed by QuestionKey as input.
        /// </summary>
        List<KeyValuePair<int, Func<string>>> GetBugInfoGatherers(IDictionary<QuestionKey, Answer> answers);
    }
}
