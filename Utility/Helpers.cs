using System;
using System.Configuration;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Utility
{
    public static class RegexHelper
    {
        /// <summary>Mainland mobile number: 11 digits starting with 1.</summary>
        public static bool IsMobilePhone(string text)
        {
            return Regex.IsMatch(text ?? "", "^1[0-9]{10}$");
        }
    }

    public static class MessageBoxHelper
    {
        /// <summary>Yes/No question; warning shows the warning icon (deletions), else the question icon.</summary>
        public static DialogResult ShowQuestion(string text, bool warning = true, string caption = "问题")
        {
            return MessageBox.Show(text, caption, MessageBoxButtons.YesNo, warning ? MessageBoxIcon.Warning : MessageBoxIcon.Question);
        }

        public static DialogResult ShowInformation(string text, string caption = "消息")
        {
            return MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    /// <summary>Text as %XX per UTF-8 byte, so it survives a scanner and holds no comma.</summary>
    public static class EncodingHelper
    {
        public static string StringToUTF8(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(text ?? "")) sb.Append('%').Append(b.ToString("X2"));
            return sb.ToString();
        }

        public static string UTF8ToString(string text)
        {
            text = text ?? "";
            var bytes = new System.Collections.Generic.List<byte>();
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '%' && i + 2 < text.Length && Uri.IsHexDigit(text[i + 1]) && Uri.IsHexDigit(text[i + 2]))
                {
                    bytes.Add(Convert.ToByte(text.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else bytes.AddRange(Encoding.UTF8.GetBytes(text[i].ToString()));
            }
            return Encoding.UTF8.GetString(bytes.ToArray());
        }
    }

    /// <summary>Pinyin initials: GB2312's first-level characters are ordered by pinyin; each letter starts at the character below.</summary>
    public static class ShortcutHelper
    {
        const string Letters = "ABCDEFGHJKLMNOPQRSTWXYZ";
        const string FirstChars = "啊芭擦搭蛾发噶哈击喀垃妈拿哦啪期然撒塌挖昔压匝";
        const int LastCode = 0xD7F9; // 座, the last first-level character
        static Encoding gb2312;
        static int[] starts;

        static int Code(string c)
        {
            byte[] b = gb2312.GetBytes(c);
            return b.Length == 2 ? b[0] << 8 | b[1] : -1;
        }

        public static string GetShortcut(string text)
        {
            if (gb2312 == null)
            {
                gb2312 = Encoding.GetEncoding(936);
                starts = new int[FirstChars.Length];
                for (int i = 0; i < starts.Length; i++) starts[i] = Code(FirstChars[i].ToString());
            }
            StringBuilder sb = new StringBuilder();
            foreach (char c in text ?? "")
            {
                int code = c < 128 ? -1 : Code(c.ToString());
                int i = starts.Length - 1;
                if (code >= starts[0] && code <= LastCode)
                {
                    while (code < starts[i]) i--;
                    sb.Append(Letters[i]);
                }
                else sb.Append(char.ToUpperInvariant(c));
            }
            return sb.ToString();
        }
    }

    public static class HardWareHelper
    {
        /// <summary>Printer for product cards and login codes; empty when not set (nothing is printed).</summary>
        public static string GetCardPrinter()
        {
            return ConfigurationManager.AppSettings["CardPrinter"] ?? "";
        }

        /// <summary>Printer for sale receipts; empty when not set.</summary>
        public static string GetBillPrinter()
        {
            return ConfigurationManager.AppSettings["BillPrinter"] ?? "";
        }
    }

    /// <summary>Messages go through the SMS provider (SmsGateway).</summary>
    public static class SMSHelper
    {
        static readonly Random random = new Random();

        /// <summary>Sends a new 6-digit code to tel: (code, failed, reason).</summary>
        public static Tuple<string, bool, string> SendSMSVerificationCode(string tel)
        {
            string code = random.Next(1000000).ToString("D6");
            string error = SmsGateway.SmsClient.Send(string.Format("您的验证码是{0}，请勿告诉他人。", code), tel);
            return Tuple.Create(error == null ? code : null, error != null, error);
        }

        /// <summary>Sends the shop's marketing text (BD_SMSDialog's template) to the comma-separated phones: (failed, reason).</summary>
        public static Tuple<bool, string> SendSMSAdvertisement(string shopName, string content, string shopTel, string address, string phones)
        {
            string text = string.Format("{0}又有惊喜啦！凭此短信{1}。咨询电话{2}，地址{3}。", shopName, content, shopTel, address);
            string error = SmsGateway.SmsClient.Send(text, (phones ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
            return Tuple.Create(error != null, error);
        }
    }
}
