// Tests set the static LoggerFactory.MainLogger, so none run in parallel.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace VallaLio.Business.Mailing.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using VallaLio.Business.Mailing.Common;
    using VallaLio.Seed.CodeTable;
    using VallaLio.Seed.Logging;
    using VallaLio.Seed.NLayer.ExceptionHandling;
    using Xunit;

    /// <summary>
    /// xUnit makes a new instance per test, so each test starts with its own StringWriter as the
    /// main logger output, and Dispose clears the logger again.
    /// </summary>
    public class LoggTests : IDisposable
    {
        private readonly StringWriter output = new StringWriter();

        /// <summary>
        /// Shared operation whose code and name are expected to appear as "[OP] SEND: Send mail".
        /// </summary>
        private static readonly CodeItem Operation = new CodeItem { Code = "SEND", Name = "Send mail" };

        public LoggTests()
        {
            LoggerFactory.MainLogger = new Logger(this.output);
        }

        public void Dispose()
        {
            LoggerFactory.MainLogger = null;
        }

        [Fact]
        public void ProcessAndLevelsWriteOneLineEach()
        {
            // Each line is expected as level, message, then " key=value" for every pair; the END
            // line adds the elapsed milliseconds.
            var process = Logg.BeginProcess("Import", new Dictionary<string, string> { ["file"] = "a.csv" });
            Logg.Info("read");
            Logg.Verbose("row");
            Logg.Warning("odd", new Dictionary<string, string> { ["row"] = "3" });
            Logg.EndProcess(process);

            // TrimEnd drops the last newline so Split leaves no empty trailing entry.
            var lines = this.output.ToString().TrimEnd().Split(Environment.NewLine);
            Assert.Equal("BEGIN Import file=a.csv", lines[0]);
            Assert.Equal(new[] { "INFO read", "VERBOSE row", "WARNING odd row=3" }, lines[1..4]);
            Assert.Matches(@"^END Import \(\d+ ms\)$", lines[4]);
        }

        /// <summary>
        /// A BusinessRulesException is expected at WARNING rather than ERROR, with its type
        /// prefixed "BusinessRule-" and each report entry added as a "BusinessReport-" code pair.
        /// The operation overload puts "[OP] code: name" on a new line after the message.
        /// </summary>
        [Fact]
        public void BusinessRuleFailureIsAWarningWithItsReport()
        {
            var ex = new BusinessRulesException("refused", new BusinessReportEntry("Missing", "no contact"));

            Logg.Error(ex, new Dictionary<string, string> { ["id"] = "7" });
            Logg.Error(ex, Operation);

            var text = this.output.ToString();
            Assert.StartsWith($"WARNING BusinessRule-{typeof(BusinessRulesException)}: refused id=7 BusinessReport-Missing=no contact", text);
            Assert.Contains($"refused\n[OP] SEND: Send mail BusinessReport-Missing=no contact", text);
            Assert.DoesNotContain("ERROR", text);
        }

        /// <summary>
        /// Entries sharing a code are expected under one key, joined by "; " after any value the
        /// caller already gave for it: "given; no contact; no address".
        /// </summary>
        [Fact]
        public void RepeatedReportCodesAreAllLogged()
        {
            var ex = new BusinessRulesException("refused", new BusinessReportEntry("Missing", "no contact"), new BusinessReportEntry("Missing", "no address"));

            Logg.Error(ex, new Dictionary<string, string> { ["BusinessReport-Missing"] = "given" });
            Logg.Error(ex, Operation);

            var text = this.output.ToString();
            Assert.Contains("refused BusinessReport-Missing=given; no contact; no address", text);
            Assert.Contains("[OP] SEND: Send mail BusinessReport-Missing=no contact; no address", text);
        }

        /// <summary>
        /// Other exceptions stay at ERROR; with an operation, an INFO line naming it comes first
        /// and the ERROR line carries no pairs.
        /// </summary>
        [Fact]
        public void OtherExceptionIsAnError()
        {
            Logg.Error(new InvalidOperationException("broken"), new Dictionary<string, string> { ["id"] = "7" });
            Logg.Error(new InvalidOperationException("again"), Operation);

            var lines = this.output.ToString().TrimEnd().Split(Environment.NewLine);
            Assert.Equal(new[]
            {
                "ERROR System.InvalidOperationException: broken id=7",
                "INFO [OP] SEND: Send mail",
                "ERROR System.InvalidOperationException: again",
            }, lines);
        }

        /// <summary>
        /// With no main logger nothing is written, BeginProcess gives null and EndProcess accepts
        /// that null without throwing.
        /// </summary>
        [Fact]
        public void WithoutMainLoggerEveryCallDoesNothing()
        {
            LoggerFactory.MainLogger = null;

            var process = Logg.BeginProcess("Import");
            Logg.Info("read");
            Logg.Error(new InvalidOperationException("broken"), Operation);
            Logg.EndProcess(process);

            Assert.Null(process);
            Assert.Equal("", this.output.ToString());
        }
    }
}
