/*
 * Holds user and shop records built from DataRows, and hashes and checks user passwords.
 * ConvertDataRowToModel copies each column, looked up by its upper-case name, into a new object;
 * Convert.ToString turns DBNull into an empty string. HashPassWord produces the text DataManager
 * saves for a password, and CheckPassWord re-derives it from the stored salt to compare.
 */
using System;
using System.Data;
using System.Security.Cryptography;

namespace DBUtility
{
    /// <summary>
    /// 用户模型
    /// </summary>
    [Serializable]
    public class UserModel
    {
        public string ShopID
        { get; set; }

        public string UserID
        { get; set; }

        public string UserName
        { get; set; }

        public string UserPic
        { get; set; }

        public string Tel
        { get; set; }

        public string PassWord
        { get; set; }

        public string SkinName
        { get; set; }

        public int IsAdmin
        { get; set; }

        public string Remark
        { get; set; }

        public UserModel()
        {

        }

        /// <summary>
        /// 将数据行转为实体对象
        /// </summary>
        public static UserModel ConvertDataRowToModel(DataRow row)
        {
            UserModel model = new UserModel();
            model.ShopID = Convert.ToString(row["ShopID".ToUpper()]);
            model.UserID = Convert.ToString(row["UserID".ToUpper()]);
            model.UserName = Convert.ToString(row["UserName".ToUpper()]);
            model.UserPic = Convert.ToString(row["UserPic".ToUpper()]);
            model.Tel = Convert.ToString(row["Tel".ToUpper()]);
            model.PassWord = Convert.ToString(row["PassWord".ToUpper()]);
            model.SkinName = Convert.ToString(row["SkinName".ToUpper()]);
            // Empty text, from null or DBNull, becomes 0. Any other value goes through
            // Convert.ToInt32, which throws on non-numeric text.
            model.IsAdmin = Convert.ToString(row["IsAdmin".ToUpper()]) == "" ? 0 : Convert.ToInt32(row["IsAdmin".ToUpper()]);
            model.Remark = Convert.ToString(row["Remark".ToUpper()]);
            return model;
        }

        /// <summary>
        /// 密码存为“盐:散列”(PBKDF2)，45个字符
        /// </summary>
        public static string HashPassWord(string passWord, string salt = null)
        {
            // With no salt, 12 random bytes are drawn. A given salt is decoded from Base64, which
            // throws FormatException if the text is not valid Base64.
            byte[] saltBytes = salt == null ? new byte[12] : Convert.FromBase64String(salt);
            if (salt == null) RandomNumberGenerator.Create().GetBytes(saltBytes);
            // This Rfc2898DeriveBytes constructor uses HMAC-SHA1, here with 10000 iterations. The
            // 12-byte salt encodes to 16 Base64 characters and the 20-byte hash to 28, so the text
            // is 16+1+28 = 45 long, with the colon at index 16.
            using (Rfc2898DeriveBytes hash = new Rfc2898DeriveBytes(passWord, saltBytes, 10000))
                return Convert.ToBase64String(saltBytes) + ":" + Convert.ToBase64String(hash.GetBytes(20));
        }

        /// <summary>
        /// 比对输入的密码与存的密码；未散列的旧密码按原文比对
        /// </summary>
        public static bool CheckPassWord(string passWord, string stored)
        {
            // Any text not shaped like that is compared as plain text; stored must not be null.
            if (stored.Length != 45 || stored[16] != ':') return passWord == stored;
            // The first 16 characters are the salt, so hashing again with them reproduces the
            // stored text only for the same password.
            return HashPassWord(passWord, stored.Substring(0, 16)) == stored;
        }
    }

    /// <summary>
    /// 店铺模型
    /// </summary>
    [Serializable]
    public class ShopModel
    {
        public string ShopID
        { get; set; }

        public string ShopName
        { get; set; }

        public string ShopPic
        { get; set; }

        public string Tel
        { get; set; }

        public string WeChat
        { get; set; }

        public string TaoBao
        { get; set; }

        public string Longitude
        { get; set; }

        public string Address
        { get; set; }

        public int ShortMessage
        { get; set; }

        public string Remark
        { get; set; }

        public ShopModel()
        {

        }

        /// <summary>
        /// 将数据行转为实体对象
        /// </summary>
        public static ShopModel ConvertDataRowToModel(DataRow row)
        {
            ShopModel model = new ShopModel();
            model.ShopID = Convert.ToString(row["ShopID".ToUpper()]);
            model.ShopName = Convert.ToString(row["ShopName".ToUpper()]);
            model.ShopPic = Convert.ToString(row["ShopPic".ToUpper()]);
            model.Tel = Convert.ToString(row["Tel".ToUpper()]);
            model.WeChat = Convert.ToString(row["WeChat".ToUpper()]);
            model.TaoBao = Convert.ToString(row["TaoBao".ToUpper()]);
            model.Longitude = Convert.ToString(row["Longitude".ToUpper()]);
            model.Address = Convert.ToString(row["Address".ToUpper()]);
            // Same empty-to-zero rule as IsAdmin: empty text becomes 0, and anything else must
            // parse as an integer.
            model.ShortMessage = Convert.ToString(row["ShortMessage".ToUpper()]) == "" ? 0 : Convert.ToInt32(row["ShortMessage".ToUpper()]);
            model.Remark = Convert.ToString(row["Remark".ToUpper()]);
            return model;
        }
    }
}
