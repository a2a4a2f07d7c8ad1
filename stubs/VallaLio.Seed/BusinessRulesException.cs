// Stand-in for the VallaLio.Seed framework: only the members that src/ uses.
namespace VallaLio.Seed.NLayer.ExceptionHandling
{
    using System;
    using System.Collections.Generic;

    public class BusinessRulesException : Exception
    {
        public BusinessRulesException(string message, params BusinessReportEntry[] report)
            : base(message)
        {
            this.Report = report;
        }

        public ICollection<BusinessReportEntry> Report { get; }
    }

    public class BusinessReportEntry
    {
        public BusinessReportEntry(string code, string message)
        {
            this.Code = code;
            this.Message = message;
        }

        public string Code { get; }

        public string Message { get; }
    }
}
