using System;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DBUtility;
using DevExpress.XtraEditors;
using UI;
using Utility;
using Xunit;

namespace Tests.UI
{
    /// <summary>
    /// Staff, members, product lists, password, shop and login code through their screens, each test in a shop of its own
    /// (SQL Server stand-in: bash stubs/SqlServer/start.sh; GUI: under Xvfb).
    /// </summary>
    [Collection("DataManager")]
    public class ShopTests
    {
        static readonly DataManager dm = DataManager.shardedInstance;
        static readonly string outbox = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["SmsOutbox"]);

        static string NewTel() => "13" + (Math.Abs((long)Guid.NewGuid().GetHashCode()) % 1000000000).ToString("D9");

        // A new shop whose admin (password admin123) is logged in; balance is this test's own SMS credit.
        static string Login(int balance = 0)
        {
            SqlServerHelper.defaultConnectionString = ConfigurationManager.ConnectionStrings["defaultConnectionString"].ConnectionString;
            string tel = NewTel();
            DataTable shop = dm.GetShopByTel(tel);
            DataRow s = shop.NewRow();
            s["SHOPID"] = Guid.NewGuid(); s["TEL"] = tel; s["SHOPNAME"] = "测试店"; s["SHORTMESSAGE"] = balance;
            shop.Rows.Add(s);
            DataTable user = dm.GetUserByShopIDAndTel(s["SHOPID"].ToString(), tel);
            DataRow u = AddUser(user, s["SHOPID"], tel, 1);
            DataHelper.UpdateDataTable(shop, user);
            DataManager.shopModel = ShopModel.ConvertDataRowToModel(s);
            DataManager.userModel = UserModel.ConvertDataRowToModel(u);
            return tel;
        }

        static DataRow AddUser(DataTable user, object shopID, string tel, int isAdmin)
        {
            DataRow u = user.NewRow();
            u["USERID"] = Guid.NewGuid(); u["SHOPID"] = shopID; u["USERNAME"] = "管理员"; u["TEL"] = tel; u["PASSWORD"] = "admin123"; u["ISADMIN"] = isAdmin;
            user.Rows.Add(u);
            return u;
        }

        static object Call(object o, string name, params object[] args)
        {
            for (Type t = o.GetType(); ; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (m != null) return m.Invoke(o, args);
            }
        }

        static T Get<T>(object o, string name)
        {
            for (Type t = o.GetType(); ; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) return (T)f.GetValue(o);
            }
        }

        // Opens a list screen as the menu does (Load builds it, Shown queries) and adds a row through its New button.
        static DataRow OpenAndAdd(BaseForm1 form)
        {
            form.Show();
            Application.DoEvents();
            Call(form, "Action_New");
            return form.dtMaster.Rows[form.dtMaster.Rows.Count - 1];
        }

        // The login window with the text typed (or scanned) into its shop phone box and Enter pressed.
        static DialogResult LoginWith(string text)
        {
            using (LoginForm form = new LoginForm())
            {
                ButtonEdit shopTel = Get<ButtonEdit>(form, "textShopTel");
                shopTel.Text = text;
                Call(shopTel, "OnKeyDown", new KeyEventArgs(Keys.Return));
                return form.DialogResult;
            }
        }

        // Runs act on the dialog of type T once it is open (for screens that open one modally).
        static void WhenOpen<T>(Action<T> act) where T : Form
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (form == null) return;
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        [Fact]
        public void Staff_AddedByAdmin_LogsInAsClerk_NeedsSixCharacterPassword()
        {
            string shopTel = Login(), tel = NewTel();
            using (BD_User form = new BD_User())
            {
                DataRow row = OpenAndAdd(form);
                row["USERNAME"] = "店员"; row["TEL"] = tel; row["PASSWORD"] = "12345";
                Assert.False((bool)Call(form, "Action_Save"));
                row["PASSWORD"] = "123456";
                Assert.True((bool)Call(form, "Action_Save"));
            }
            Assert.Equal(DialogResult.Yes, LoginWith(shopTel + "," + tel + ",123456"));
            Assert.Equal(tel, DataManager.userModel.Tel);
            Assert.Equal(0, DataManager.userModel.IsAdmin);
        }

        [Fact]
        public void Member_GetsSms_OnlyWhileTheShopHasBalance()
        {
            Login(1);
            string tel = NewTel();
            using (BD_Member form = new BD_Member())
            {
                DataRow row = OpenAndAdd(form);
                row["MEMBERNAME"] = "会员"; row["TEL"] = tel;
                Assert.True((bool)Call(form, "Action_Save"));
                for (int i = 0; i < 2; i++)
                {
                    WhenOpen<BD_SMSDialog>(dialog =>
                    {
                        Get<MemoEdit>(dialog, "memoContent").Text = "新品八折";
                        Call(dialog, "OKClick");
                        if (dialog.DialogResult != DialogResult.Yes) dialog.DialogResult = DialogResult.No;
                    });
                    Call(form, "Action_Submit");
                }
            }
            // the first message is sent and paid, the second refused for want of balance
            Assert.Single(File.ReadAllLines(outbox), line => line.Contains(tel) && line.Contains("新品八折"));
            Assert.Equal(0, Convert.ToInt32(dm.GetShopByID(DataManager.shopModel.ShopID).Rows[0]["SHORTMESSAGE"]));
        }

        [Fact]
        public void Colour_AddedToTheList_IsOfferedInThePurchaseDialog()
        {
            Login();
            using (BD_ProductColor form = new BD_ProductColor())
            {
                OpenAndAdd(form)["PRODUCTCOLOR"] = "藏青";
                Call(form, "Action_New");
                Assert.False((bool)Call(form, "Action_Save"));
                form.dtMaster.Rows[1]["PRODUCTCOLOR"] = "米白";
                Assert.True((bool)Call(form, "Action_Save"));
            }
            Assert.Equal(new object[] { "藏青", 1, "米白", 2 }, dm.GetProductColor().Rows.Cast<DataRow>().SelectMany(r => new[] { r["PRODUCTCOLOR"], r["SERIALNUMBER"] }));
            using (ST_PurchaseDialog dialog = new ST_PurchaseDialog())
            {
                dialog.Show();
                Assert.Equal(new object[] { "藏青", "米白" }, ((ComboBoxEdit)dialog.baseEditDictionary["PRODUCTCOLOR"]).Properties.Items);
            }
        }

        [Fact]
        public void PasswordChange_IsTheNextLogin_ShortOrWrongRefused()
        {
            string tel = Login();
            using (ResetPasswordForm form = new ResetPasswordForm())
            {
                form.Show();
                ButtonEdit old = Get<ButtonEdit>(form, "textOldPassword"), password = Get<ButtonEdit>(form, "textPassword"), repeat = Get<ButtonEdit>(form, "textPassword2");
                old.Text = "admin12"; password.Text = repeat.Text = "newpass1";
                Call(form, "BtnOKClick");
                Assert.Equal("原密码不正确", form.dxErrorProvider.GetError(old));
                old.Text = "admin123"; password.Text = repeat.Text = "12345";
                Call(form, "BtnOKClick");
                Assert.Equal("请输入6位或6位以上的密码", form.dxErrorProvider.GetError(password));
                password.Text = "newpass1"; repeat.Text = "newpass2";
                Call(form, "BtnOKClick");
                Assert.Equal("两次输入的密码不一致", form.dxErrorProvider.GetError(repeat));
                repeat.Text = "newpass1";
                Call(form, "BtnOKClick");
                Assert.Equal(DialogResult.Yes, form.DialogResult);
            }
            Assert.Equal("newpass1", DataManager.userModel.PassWord);
            Assert.NotEqual(DialogResult.Yes, LoginWith(tel + "," + tel + ",admin123"));
            Assert.Equal(DialogResult.Yes, LoginWith(tel + "," + tel + ",newpass1"));
        }

        [Fact]
        public void ShopChange_IsSavedAndUsed_PhoneAndBalanceKept()
        {
            string tel = Login(3);
            using (ResetShopForm form = new ResetShopForm())
            {
                form.Show();
                form.baseEditDictionary["SHOPNAME"].EditValue = "新店名";
                form.baseEditDictionary["ADDRESS"].EditValue = "中山路1号";
                Call(form, "Action_Yes");
                Assert.Equal(DialogResult.Yes, form.DialogResult);
            }
            Assert.Equal("新店名", DataManager.shopModel.ShopName);
            DataRow shop = dm.GetShopByTel(tel).Rows[0];
            Assert.Equal(new object[] { "新店名", "中山路1号", 3 }, new[] { shop["SHOPNAME"], shop["ADDRESS"], shop["SHORTMESSAGE"] });
        }

        [Fact]
        public void LoginCode_DecodesToShopUserPassword_AndLogsInWhenTyped()
        {
            string tel = Login(), code = tel + "," + tel + ",admin123", printer = "ShopTests" + tel;
            using (RP_WeChat report = new RP_WeChat { name = "管理员的登录码", weChat = code })
                report.Print(printer);
            string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printed", printer);
            Process zbar = Process.Start(new ProcessStartInfo("zbarimg", "-q --raw \"" + Directory.GetFiles(dir).Single() + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            string text = zbar.StandardOutput.ReadToEnd().Trim();
            zbar.WaitForExit();
            Directory.Delete(dir, true);
            Assert.Equal(code, text);
            Assert.Equal(DialogResult.Yes, LoginWith(text));
        }

        [Fact]
        public void ForgottenPassword_ResetBySmsCode_FlagsEachErrorOnItsBox()
        {
            string tel = Login(), clerk = NewTel();
            DataTable user = dm.GetUserByShopIDAndTel(DataManager.shopModel.ShopID, clerk);
            AddUser(user, DataManager.shopModel.ShopID, clerk, 0);
            DataHelper.UpdateDataTable(user);
            using (ForgetPasswordForm form = new ForgetPasswordForm { shopTel = tel, userTel = tel })
            {
                form.Show();
                ButtonEdit userTel = Get<ButtonEdit>(form, "textUserTel"), code = Get<ButtonEdit>(form, "textVerificationCode");
                Call(code.Properties.Buttons[2], "RaiseClick");
                string sent = Regex.Match(File.ReadAllLines(outbox).Last(line => line.Contains(tel)), @"(?<!\d)\d{6}(?!\d)").Value;
                Get<ButtonEdit>(form, "textPassword").Text = "reset12";
                code.Text = sent == "000000" ? "111111" : "000000";
                Call(form, "BtnOKClick");
                Assert.Equal("验证码不正确", form.dxErrorProvider.GetError(code));
                code.Text = sent;
                userTel.Text = clerk;
                Call(form, "BtnOKClick");
                Assert.Equal("店员手机与获取验证手机不一致", form.dxErrorProvider.GetError(userTel));
                userTel.Text = tel;
                Call(form, "BtnOKClick");
                Assert.Equal(DialogResult.Yes, form.DialogResult);
            }
            Assert.Equal("reset12", dm.GetUserByShopIDAndTel(DataManager.shopModel.ShopID, tel).Rows[0]["PASSWORD"]);
        }
    }
}
