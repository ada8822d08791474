using System;
using System.Collections.Generic;

namespace Zalvitec.ixleVan.Facade.BugReport
{
    /// <summary>
    /// A bug report info, enough to create the output package.
    /// </summary>
    [Serializable]
    public class BugReportInfo
    {
        /// <summary>
        /// Default report file name. This class never assigns it to ReportFilePath, so a caller has
        /// to apply it when no path is chosen.
        /// </summary>
        public const string DefaultReportFileName = "ixleVanDiagnostic.txt";

        /// <summary>
        /// Initializes a new instance of the <see cref="BugReportInfo"/> class.
        /// </summary>
        public BugReportInfo()
        {
            // Every gathering category starts at its All value, so a new instance asks for
            // everything until a caller narrows a category. QuestionnaireAnswers and
            // ReportFilePath are not set here and stay null until assigned.
            MachineInfo = MachineGatheredInfo.All;
            IxleVanInstallInfo = IxleVanInstallGatheredInfo.All;
            IxleVanDataRequestInfo = IxleVanDataGatheredInfo.All;
            QuestionnaireInfo = QuestionnaireEnum.All;
        }


        /// <summary>
        /// Gets or sets the questionnaire answers.
        /// </summary>
        /// <value>The questionnaire answers.</value>
        public IDictionary<QuestionKey, Answer> QuestionnaireAnswers { get; set; }
        /// <summary>
        /// Gets or sets the report file path.
        /// </summary>
        /// <value>The report file path.</value>
        public string ReportFilePath { get; set; }
        /// <summary>
        /// Gets or sets the machine info.
        /// </summary>
        /// <value>The machine info.</value>
        public MachineGatheredInfo MachineInfo { get; set; }
        /// <summary>
        /// Gets or sets the v ranger install info.
        /// </summary>
        /// <value>The v ranger install info.</value>
        public IxleVanInstallGatheredInfo IxleVanInstallInfo { get; set; }
        /// <summary>
        /// Gets or sets the v ranger data request info.
        /// </summary>
        /// <value>The v ranger data request info.</value>
        public IxleVanDataGatheredInfo IxleVanDataRequestInfo { get; set; }
        /// <summary>
        /// Gets or sets the questionnaire info.
        /// </summary>
        /// <value>The questionnaire info.</value>
        public QuestionnaireEnum QuestionnaireInfo { get; set; }
    }
    /// <summary>
    /// The questionnaire answer.
    /// </summary>
    [Serializable]
    public class Answer
    {
        /// <summary>
        /// Gets or sets the question.
        /// </summary>
        /// <value>The question.</value>
        public QuestionKey Question { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Answer"/> is answered.
        /// </summary>
        /// <value><c>true</c> if answered; otherwise, <c>false</c>.</value>
        public bool Answered { get; set; }
        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text { get; set; }
    }
}
