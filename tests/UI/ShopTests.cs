/*
 * Drives the registration, staff, member, colour list, password, shop and login-code screens of a
 * freshly created shop through their controls and private handlers. Each test starts from its own
 * shop made by NewShop or by registering. It fills controls found by name and invokes handlers
 * through Call, then checks DataManager's signed-in models and reads the stored rows back through
 * dm. Most tests end by logging in with "shop phone,user phone,password" text, which shows that
 * the credentials were stored. The stored passwords are also compared to show they differ from
 * what was typed.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DBUtility;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using UI;
using Utility;
using Xunit;
using static Tests.UI.Fixture;

namespace Tests.UI
{
    /// <summary>
    /// Registration, staff, members, product lists, password, shop and login code through their screens, each test in a shop of its own.
    /// </summary>
    [Collection("DataManager")]
    public class ShopTests
    {
        [Fact]
        public void Register_ThroughTheLoginWindow_BySmsCode_SeedsTheListsAndLogsIn()
        {
            Connect();
            string tel = NewTel();
            using (LoginForm form = new LoginForm())
            {
                // Index 1 switches the window from login to registration.
                Get<RadioGroup>(form, "radioLoginRegister").SelectedIndex = 1;
                ButtonEdit code = Get<ButtonEdit>(form, "textUserTel");
                Get<ButtonEdit>(form, "textShopTel").Text = tel;
                // The third button of the box asks for an SMS code. SentCode then reads back the
                // code sent to that phone, and the code is typed into the same box.
                Call(code.Properties.Buttons[2], "RaiseClick");
                code.Text = SentCode(tel);
                Get<ButtonEdit>(form, "textPassword").Text = "secret1";
                Call(form, "OKClick");
                Assert.Equal(DialogResult.Yes, form.DialogResult);
            }
            // A newly registered shop starts with an SMS balance of 0, and the registering user is
            // its administrator.
            Assert.Equal(0, DataManager.shopModel.ShortMessage);
            Assert.Equal(1, DataManager.userModel.IsAdmin);
            // Registration seeds the brand list with these three brands in this order.
            Assert.Equal(new object[] { "阿迪达斯", "耐克", "李宁" }, dm.GetProductBrand().Rows.Cast<DataRow>().Select(r => r["PRODUCTBRAND"]));
            Assert.NotEqual("secret1", dm.GetUserByShopIDAndTel(DataManager.shopModel.ShopID, tel).Rows[0]["PASSWORD"]);
            // The login text is shop phone, user phone and password joined by commas. At
            // registration the shop phone and user phone are the same.
            Assert.Equal(DialogResult.Yes, LoginWith(tel + "," + tel + ",secret1"));
        }

        [Fact]
        public void Staff_AddedByAdmin_LogsInAsClerk_NeedsSixCharacterPassword()
        {
            string shopTel = NewShop(), tel = NewTel();
            using (BD_User form = Open<BD_User>())
            {
                Call(form, "Action_New");
                DataRow row = form.dtMaster.Rows[form.dtMaster.Rows.Count - 1];
                row["USERNAME"] = "店员"; row["TEL"] = tel; row["PASSWORD"] = "12345";
                // A 5-character password is refused on save. The 6-character one on the next save
                // is accepted.
                Assert.False((bool)Call(form, "Action_Save"));
                row["PASSWORD"] = "123456";
                Assert.True((bool)Call(form, "Action_Save"));
            }
            Assert.Equal(DialogResult.Yes, LoginWith(shopTel + "," + tel + ",123456"));
            Assert.Equal(tel, DataManager.userModel.Tel);
            // The clerk logs in as themself and is not an administrator.
            Assert.Equal(0, DataManager.userModel.IsAdmin);
            Assert.NotEqual("123456", dm.GetUserByShopIDAndTel(DataManager.shopModel.ShopID, tel).Rows[0]["PASSWORD"]);
        }

        [Fact]
        public void Member_GetsSms_OnlyWhileTheShopHasBalance()
        {
            // The argument becomes the shop's SMS balance, here enough for one message.
            NewShop(1);
            string tel = NewTel();
            using (BD_Member form = Open<BD_Member>())
            {
                Call(form, "Action_New");
                DataRow row = form.dtMaster.Rows[0];
                row["MEMBERNAME"] = "会员"; row["TEL"] = tel;
                // a member known only by WeChat saves as well
                Call(form, "Action_New");
                // The second row has no phone, only a WeChat ID, and is still saved. The lookup by
                // WeChat ID finds exactly that member.
                form.dtMaster.Rows[1]["MEMBERNAME"] = "微信会员"; form.dtMaster.Rows[1]["WECHAT"] = "wx" + tel;
                Assert.True((bool)Call(form, "Action_Save"));
                Assert.Single(dm.GetMemberByWeChat("wx" + tel).Rows);
                for (int i = 0; i < 2; i++)
                {
                    WithDialogs(() => Call(form, "Action_Submit"), dialog =>
                    {
                        Get<MemoEdit>(dialog, "memoContent").Text = "新品八折";
                        Call(dialog, "OKClick");
                        // If OK did not end in Yes, for example when the send is refused, No is
                        // set so that the modal dialog still closes.
                        if (dialog.DialogResult != DialogResult.Yes) dialog.DialogResult = DialogResult.No;
                    });
                }
            }
            // the first message is sent and paid, the second refused for want of balance
            Assert.Single(File.ReadAllLines(outbox), line => line.Contains(tel) && line.Contains("新品八折"));
            // The balance of 1 is used up by the first send.
            Assert.Equal(0, Convert.ToInt32(dm.GetShopByID(DataManager.shopModel.ShopID).Rows[0]["SHORTMESSAGE"]));
        }

        [Fact]
        public void Colour_AddedToTheList_IsOfferedInThePurchaseDialog()
        {
            NewShop();
            using (BD_ProductColor form = Open<BD_ProductColor>())
            {
                Call(form, "Action_New");
                form.dtMaster.Rows[0]["PRODUCTCOLOR"] = "藏青";
                Call(form, "Action_New");
                // The second new row has no colour, so saving is refused. Once it is filled in,
                // both colours are saved.
                Assert.False((bool)Call(form, "Action_Save"));
                form.dtMaster.Rows[1]["PRODUCTCOLOR"] = "米白";
                Assert.True((bool)Call(form, "Action_Save"));
            }
            // Serial numbers follow the order the rows were added: 1 and then 2.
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
            string tel = NewShop();
            using (ResetPasswordForm form = new ResetPasswordForm())
            {
                form.Show();
                ButtonEdit old = Get<ButtonEdit>(form, "textOldPassword"), password = Get<ButtonEdit>(form, "textPassword"), repeat = Get<ButtonEdit>(form, "textPassword2");
                // The shop starts with the password admin123. This first attempt has the wrong old
                // password, so only the old-password box is flagged.
                old.Text = "admin12"; password.Text = repeat.Text = "newpass1";
                Call(form, "BtnOKClick");
                Assert.Equal("原密码不正确", form.dxErrorProvider.GetError(old));
                old.Text = "admin123"; password.Text = repeat.Text = "12345";
                Call(form, "BtnOKClick");
                // Each later attempt fixes one fault. The length check needs at least 6
                // characters, then the two new passwords must match, and each error is shown on
                // its own box.
                Assert.Equal("请输入6位或6位以上的密码", form.dxErrorProvider.GetError(password));
                password.Text = "newpass1"; repeat.Text = "newpass2";
                Call(form, "BtnOKClick");
                Assert.Equal("两次输入的密码不一致", form.dxErrorProvider.GetError(repeat));
                repeat.Text = "newpass1";
                Call(form, "BtnOKClick");
                Assert.Equal(DialogResult.Yes, form.DialogResult);
            }
            Assert.Equal("newpass1", DataManager.userModel.PassWord);
            // After the change, the old password no longer logs in and the new one does.
            Assert.NotEqual(DialogResult.Yes, LoginWith(tel + "," + tel + ",admin123"));
            Assert.Equal(DialogResult.Yes, LoginWith(tel + "," + tel + ",newpass1"));
        }

        [Fact]
        public void ShopChange_IsSavedAndUsed_PhoneAndBalanceKept()
        {
            string tel = NewShop(3);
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
            // The shop phone still finds the row, and the SMS balance of 3 given by NewShop is
            // kept.
            Assert.Equal(new object[] { "新店名", "中山路1号", 3 }, new[] { shop["SHOPNAME"], shop["ADDRESS"], shop["SHORTMESSAGE"] });
        }

        [Fact]
        public void LoginCode_PrintedFromTheMainWindow_LogsInWhenScanned()
        {
            // Card prints land in a folder named after the card printer, which other prints can
            // share.
            string tel = NewShop(), dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printed", HardWareHelper.GetCardPrinter());
            MainForm main = null;
            Assert.Equal(DialogResult.Yes, LogIn(() => main = new MainForm(), tel));
            // A snapshot of the files already present lets Except below find the single new image.
            string[] before = Directory.Exists(dir) ? Directory.GetFiles(dir) : new string[0];
            using (main)
                Get<BarButtonItem>(main, "btnPrintLoginCode").PerformClick();
            string file = Directory.GetFiles(dir).Except(before).Single();
            string text = Scan(file);
            // The image is deleted after scanning so later runs don't count it.
            File.Delete(file);
            // The scanned text is passed as is as the login text, so it must be in the
            // comma-joined login form.
            Assert.Equal(DialogResult.Yes, LoginWith(text));
        }

        [Fact]
        public void ForgottenPassword_ResetBySmsCode_FlagsEachErrorOnItsBox()
        {
            string tel = NewShop(), clerk = NewTel();
            DataTable user = dm.GetUserByShopIDAndTel(DataManager.shopModel.ShopID, clerk);
            // A clerk in the same shop. It lets the test type a phone that belongs to the shop but
            // did not ask for the code.
            AddUser(user, DataManager.shopModel.ShopID, clerk, 0);
            DataHelper.UpdateDataTable(user);
            using (ForgetPasswordForm form = new ForgetPasswordForm { shopTel = tel, userTel = tel })
            {
                form.Show();
                ButtonEdit userTel = Get<ButtonEdit>(form, "textUserTel"), code = Get<ButtonEdit>(form, "textVerificationCode");
                Call(code.Properties.Buttons[2], "RaiseClick");
                string sent = SentCode(tel);
                Get<ButtonEdit>(form, "textPassword").Text = "reset12";
                // The wrong code is chosen so that it can never equal the code actually sent.
                code.Text = sent == "000000" ? "111111" : "000000";
                Call(form, "BtnOKClick");
                Assert.Equal("验证码不正确", form.dxErrorProvider.GetError(code));
                code.Text = sent;
                userTel.Text = clerk;
                Call(form, "BtnOKClick");
                // The right code with the clerk's phone is refused, because the code was requested
                // for the shop phone.
                Assert.Equal("店员手机与获取验证手机不一致", form.dxErrorProvider.GetError(userTel));
                userTel.Text = tel;
                Call(form, "BtnOKClick");
                Assert.Equal(DialogResult.Yes, form.DialogResult);
            }
            Assert.NotEqual("reset12", dm.GetUserByShopIDAndTel(DataManager.shopModel.ShopID, tel).Rows[0]["PASSWORD"]);
            Assert.Equal(DialogResult.Yes, LoginWith(tel + "," + tel + ",reset12"));
        }
    }
}
