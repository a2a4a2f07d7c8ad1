/*
 * Forwards static logging calls to LoggerFactory.MainLogger, so callers need no logger reference.
 * Each method does nothing when MainLogger is null, and BeginProcess returns null in that case.
 * The Error overloads split on exception type. A BusinessRulesException is written as a warning
 * whose data gains the business report entries. Any other exception goes to the logger's Error
 * with the data passed through unchanged. The overload taking a CodeItem also writes the
 * operation's code and name.
 */
namespace VallaLio.Business.Mailing.Common
{
    using VallaLio.Seed.CodeTable;
    using VallaLio.Seed.Logging;
    using VallaLio.Seed.NLayer.ExceptionHandling;

    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class Logg
    {
        public static LogProcess BeginProcess(string operation, IDictionary<string, string> args = null)
        {
            // This yields null when no main logger is set, and passing that null to EndProcess is
            // then harmless because EndProcess also skips a null logger.
            return LoggerFactory.MainLogger?.BeginProcess(operation, args);
        }

        public static void EndProcess(LogProcess process, IDictionary<string, string> data = null)
        {
            LoggerFactory.MainLogger?.EndProcess(process, data);
        }

        public static void Info(string message, IDictionary<string, string> data = null)
        {
            LoggerFactory.MainLogger?.Info(message, data);
        }

        public static void Verbose(string message, IDictionary<string, string> data = null)
        {
            LoggerFactory.MainLogger?.Verbose(message, data);
        }

        public static void Warning(string message, IDictionary<string, string> data = null)
        {
            LoggerFactory.MainLogger?.Warning(message, data);
        }

        public static void Error(Exception ex, IDictionary<string, string> data = null)
        {
            if (LoggerFactory.MainLogger == null)
            {
                return;
            }

            var message = ex.Message;
            // A caller's data dictionary is never modified here, because the merge below builds a
            // new dictionary and only the local variable is replaced when data is null.
            if (ex is BusinessRulesException bre)
            {
                if (data == null)
                {
                    data = new Dictionary<string, string>();
                }

                // Each report entry becomes a "BusinessReport-{Code}" key. Values that share a key,
                // from repeated codes or a clashing key in data, are joined with "; ".
                var info = data
                    .Union(bre.Report.Select(r => new KeyValuePair<string, string>($"BusinessReport-{r.Code}", r.Message))).GroupBy(x => x.Key).ToDictionary(g => g.Key, g => string.Join("; ", g.Select(x => x.Value)));
                // ex.GetType() interpolates as the full type name, so the text reads
                // "BusinessRule-Namespace.TypeName: message".
                LoggerFactory.MainLogger.Warning($"BusinessRule-{ex.GetType()}: {message}", info);
            }
            else
            {
                LoggerFactory.MainLogger.Error(ex, data);
            }
        }

        public static void Error(Exception ex, CodeItem operation, IDictionary<string, string> data = null)
        {
            if (LoggerFactory.MainLogger == null)
            {
                return;
            }

            var message = ex.Message;
            if (ex is BusinessRulesException bre)
            {
                if (data == null)
                {
                    data = new Dictionary<string, string>();
                }

                // Union drops pairs that are equal in both key and value, so two report entries
                // with code 7 and message "m" give "BusinessReport-7": "m", not "m; m".
                var info = data
                    .Union(bre.Report.Select(r => new KeyValuePair<string, string>($"BusinessReport-{r.Code}", r.Message))).GroupBy(x => x.Key).ToDictionary(g => g.Key, g => string.Join("; ", g.Select(x => x.Value)));
                LoggerFactory.MainLogger.Warning($"BusinessRule-{ex.GetType()}: {message}\n[OP] {operation.Code}: {operation.Name}", info);
            }
            else
            {
                // The operation line is written first as info, then the exception, and both carry
                // the same data, which may be null.
                LoggerFactory.MainLogger.Info($"[OP] {operation.Code}: {operation.Name}", data);
                LoggerFactory.MainLogger.Error(ex, data);
            }
        }
    }
}
