// Stands in for the SMS provider's sending service (which can't be had here). Instead of
// delivering text messages to phones it appends one line per accepted message (time, numbers,
// text) to the outbox file named by App.config appSettings "SmsOutbox" (a relative path is taken
// beside the program).
using System;
using System.Configuration;
using System.IO;

namespace SmsGateway
{
    public static class SmsClient
    {
        /// <summary>Sends text to the numbers; returns null when accepted, else why it was refused.</summary>
        public static string Send(string text, params string[] numbers)
        {
            if (numbers == null || numbers.Length == 0) return "没有接收号码";
            string outbox = ConfigurationManager.AppSettings["SmsOutbox"];
            if (string.IsNullOrEmpty(outbox)) return "短信服务未配置";
            outbox = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, outbox);
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss}\t{1}\t{2}{3}", DateTime.Now, string.Join(",", numbers),
                (text ?? "").Replace("\r", " ").Replace("\n", " "), Environment.NewLine);
            lock (typeof(SmsClient)) File.AppendAllText(outbox, line);
            return null;
        }
    }
}
