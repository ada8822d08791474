using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Threading;
using Microsoft.Practices.CompositeUI.Utility;
using Xunit;
using Zalvitec.ixleVan.Client.Service;
using Zalvitec.ixleVan.Client.Shell.ReportBug;
using Zalvitec.ixleVan.Facade.BugReport;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using ixleVan.Tests.Service;

namespace ixleVan.Tests.Shell
{
    /// <summary>
    /// The client shell's jobs that the service carries out: Help > Report a Bug (the service's diagnostics gather the
    /// report, the client's BugReportRunner writes its file) and the options pages' settings (saved, kept in the database).
    /// </summary>
    [Collection("ixleVan service on 8090")]
    public class ShellServiceTests
    {
        [Fact]
        public void ReportABug_TheServiceGathersTheReport_TheClientWritesItsFile()
        {
            string file = Path.Combine(Path.GetTempPath(), BugReportInfo.DefaultReportFileName);
            File.Delete(file);
            ServiceTests.WithService(service =>
            {
                // the client's callback channel and registration, as ServiceManager makes them (ShellApplication); the
                // remoting channels' assembly is not referenced by the test project
                var remoting = "System.Runtime.Remoting, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
                var serverProvider = Activator.CreateInstance(Type.GetType("System.Runtime.Remoting.Channels.BinaryServerFormatterSinkProvider, " + remoting));
                serverProvider.GetType().GetProperty("TypeFilterLevel").SetValue(serverProvider, System.Runtime.Serialization.Formatters.TypeFilterLevel.Low);
                var channel = (IChannel)Activator.CreateInstance(Type.GetType("System.Runtime.Remoting.Channels.Tcp.TcpChannel, " + remoting),
                    new Hashtable { { "port", "0" }, { "name", "shell-test" } }, null, serverProvider);
                ChannelServices.RegisterChannel(channel, false);
                try
                {
                    var registration = ServiceTests.Provider<IClientRegistration>();
                    Assert.True(ServiceTests.WhenStarted(service, () => registration.RegisterClient(ClientCallBack.Get().ClientIdentifier, ClientCallBack.Get())));

                    var runner = new BugReportRunner { DiagnosticsService = ServiceTests.Provider<IDiagnosticsProvider>() };
                    var done = new ManualResetEvent(false);
                    runner.RunCompleted += (sender, e) => done.Set();
                    EventHandler<DataEventArgs<BugReport>> completed = runner.OnBugReportCompleted;
                    ClientCallBack.Get().BugReportCompletedEvent += completed;
                    try
                    {
                        runner.RunAsync(new BugReportInfo
                        {
                            QuestionnaireAnswers = new Dictionary<QuestionKey, Answer> { { QuestionKey.Description, new Answer { Question = QuestionKey.Description, Answered = true, Text = "the grid stays empty" } } },
                            ReportFilePath = file
                        });
                        Assert.True(done.WaitOne(TimeSpan.FromMinutes(2)), "no bug report came back");
                    }
                    finally
                    {
                        ClientCallBack.Get().BugReportCompletedEvent -= completed;
                        registration.UnregisterClient(ClientCallBack.Get().ClientIdentifier);
                    }
                }
                finally
                {
                    ChannelServices.UnregisterChannel(channel);
                }
            });

            string report = File.ReadAllText(file);
            Assert.Contains("the grid stays empty", report);
            Assert.Contains("Machine Information", report);
            Assert.Contains(Environment.MachineName, report);
        }

        /// <summary>
        /// Options > Job management, transport failover and catalog pages save through the same path:
        /// SaveConfigOptions, then SaveConfigOptionsToDB on OK; the next service reads the value back from the database.
        /// </summary>
        [Fact]
        public void JobManagementSetting_SavedOnOk_IsKeptInTheDatabase()
        {
            int tasks = 0;
            ServiceTests.WithService(service =>
            {
                var options = ServiceTests.Provider<IConfigurationOptionsProvider>();
                var resources = (ConfigOptionsResourcesDTO)ServiceTests.WhenStarted(service, () => options.GetConfigOptionsDTO(ConfigOptionsTypes.Resources));
                tasks = resources.NumberTasksHost % 5 + 2;
                resources.NumberTasksHost = tasks;
                options.SaveConfigOptions(resources);
                options.SaveConfigOptionsToDB();
            });
            ServiceTests.WithService(service =>
            {
                var options = ServiceTests.Provider<IConfigurationOptionsProvider>();
                var resources = (ConfigOptionsResourcesDTO)ServiceTests.WhenStarted(service, () => options.GetConfigOptionsDTO(ConfigOptionsTypes.Resources));
                Assert.Equal(tasks, resources.NumberTasksHost);
            });
        }
    }
}
