// Stand-in for the VallaLio.Seed framework: a logger that writes one line a call to a TextWriter.
namespace VallaLio.Seed.Logging
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public static class LoggerFactory
    {
        public static Logger MainLogger { get; set; }
    }

    public class LogProcess
    {
        public string Operation { get; set; }

        public IDictionary<string, string> Args { get; set; }

        public DateTimeOffset Began { get; set; }
    }

    public class Logger
    {
        private readonly TextWriter writer;

        public Logger(TextWriter writer)
        {
            this.writer = writer;
        }

        public LogProcess BeginProcess(string operation, IDictionary<string, string> args)
        {
            this.Write("BEGIN", operation, args);
            return new LogProcess { Operation = operation, Args = args, Began = DateTimeOffset.Now };
        }

        public void EndProcess(LogProcess process, IDictionary<string, string> data)
        {
            var took = process == null ? "" : $" ({(DateTimeOffset.Now - process.Began).TotalMilliseconds:0} ms)";
            this.Write("END", process?.Operation + took, data);
        }

        public void Info(string message, IDictionary<string, string> data) => this.Write("INFO", message, data);

        public void Verbose(string message, IDictionary<string, string> data) => this.Write("VERBOSE", message, data);

        public void Warning(string message, IDictionary<string, string> data) => this.Write("WARNING", message, data);

        public void Error(Exception exception, IDictionary<string, string> data) => this.Write("ERROR", $"{exception.GetType()}: {exception.Message}", data);

        private void Write(string level, string message, IDictionary<string, string> data)
        {
            var pairs = data == null ? "" : string.Concat(data.Select(d => $" {d.Key}={d.Value}"));
            this.writer.WriteLine($"{level} {message}{pairs}");
        }
    }
}
