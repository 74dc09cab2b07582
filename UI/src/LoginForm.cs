/*
 * Shows a full-screen, borderless form where staff either log in with shop phone, staff phone and
 * password, or register a new shop with an SMS code and a password. A two-item radio group chooses
 * the mode. Handlers wired in InitControls lead into OKClick, which validates the fields in order,
 * marks the first error with the error provider and queries shop and user tables through
 * DataManager. On success it stores both models on DataManager and closes with DialogResult.Yes.
 * Registration depends on state set earlier by the SMS button: the stored code, the phone it went
 * to and a one-second countdown.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using DBUtility;
using UI.Properties;
using Utility;

namespace UI
{
    /// <summary>
    /// The caller reads DialogResult: Yes after a completed login or registration, No when the
    /// close picture is clicked.
    /// </summary>
    public class LoginForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Created in InitSplashScreenManager with LoadingForm and shown around the final save
        /// steps of OKClick.
        /// </summary>
        public DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManagerLoading;
        /// <summary>
        /// Created with ToastForm and a zero closing delay; driven by ShowMessage, HideMessage and
        /// ShowMessageAutoHide.
        /// </summary>
        public DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManagerMessage;

        /// <summary>
        /// Set to 60 by StartTimer and lowered once per tick; zero means no countdown is running.
        /// </summary>
        private int smsSec;//验证码倒数秒
        /// <summary>
        /// Filled from the SMS send result and compared as-is with the typed code in the register
        /// branch; while it is null, any typed six-character code fails that match.
        /// </summary>
        private string verificationCode;//验证码
        /// <summary>
        /// Holds the shop phone the code was sent to; registration is refused when the shop phone
        /// field no longer equals it.
        /// </summary>
        private string registerTel;//注册手机号

        private DevExpress.XtraEditors.ButtonEdit textShopTel;
        private DevExpress.XtraEditors.ButtonEdit textPassword;
        private DevExpress.XtraEditors.PictureEdit picClose;
        public DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;
        private DevExpress.XtraEditors.RadioGroup radioLoginRegister;
        private DevExpress.XtraEditors.SimpleButton buttonOK;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.ButtonEdit textUserTel;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Timer timer;
        private System.Windows.Forms.Label labelForgetPassword;
        private System.Windows.Forms.Panel panel2;
        private System.ComponentModel.IContainer components = null;

        public LoginForm()
        {
            InitializeComponent();
            InitControls();
        }

        /// <summary>
        /// Wires all editor, button, radio and timer handlers once; it runs from the constructor
        /// after InitializeComponent, because every control it touches must already exist.
        /// </summary>
        private void InitControls()
        {
            // Runs first so the connection string and splash managers are in place before any
            // handler below can fire.
            InitSplashScreenManager();

            EditorHelper.SetButtonEditCaption(textShopTel, "店铺手机：");
            EditorHelper.SetButtonEditCaption(textUserTel, "店员手机：");
            EditorHelper.SetButtonEditCaption(textPassword, "密码：");

            // Button index 1 on each editor is the Delete button added in InitializeComponent;
            // index 0 is the default button, and index 2 exists only on textUserTel.
            textShopTel.Properties.Buttons[1].Click += (sender, e) => textShopTel.Text = "";
            textUserTel.Properties.Buttons[1].Click += (sender, e) => textUserTel.Text = "";
            textPassword.Properties.Buttons[1].Click += (sender, e) => textPassword.Text = "";

            // Any edit in any of the three fields clears every error marker, not only the one on
            // the edited field.
            textShopTel.EditValueChanging += (sender, e) => dxErrorProvider.ClearErrors();
            textUserTel.EditValueChanging += (sender, e) => dxErrorProvider.ClearErrors();
            textPassword.EditValueChanging += (sender, e) => dxErrorProvider.ClearErrors();

            // In login mode the staff phone mirrors the shop phone, so by default both are equal;
            // in register mode that field holds the SMS code and is left alone.
            textShopTel.EditValueChanged += (sender, e) =>
            {
                if (radioLoginRegister.SelectedIndex == 0)
                    textUserTel.Text = textShopTel.Text;
            };

            // Return here accepts a comma-separated shortcut: "shop,user,pass" fills all three
            // fields and submits at once. Parts past the third are ignored, and text with fewer
            // than three parts just moves focus to the staff field.
            textShopTel.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Return)
                {
                    string loginCode = textShopTel.Text.Trim();
                    if (loginCode.Contains(","))
                    {
                        string[] parts = loginCode.Split(',');
                        if (parts.Length >= 3)
                        {
                            // Order matters: in login mode, setting the shop text copies it into
                            // the staff field through the mirror handler, and the next line then
                            // overwrites it with the second part.
                            textShopTel.Text = parts[0];
                            textUserTel.Text = parts[1];
                            textPassword.Text = parts[2];
                            OKClick();
                            return;
                        }
                    }
                    textUserTel.Focus();
                    textUserTel.SelectAll();
                }
            };

            // Return moves focus from field to field, and Return in the password field submits,
            // giving a keyboard-only path through the form.
            textUserTel.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Return)
                {
                    textPassword.Focus();
                    textPassword.SelectAll();
                }
            };
            textPassword.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Return)
                    OKClick();
            };

            // Switching mode empties all three fields and reconfigures the staff field. Index 0 is
            // login: the SMS button is hidden and the password is masked. Index 1 is register: the
            // same field takes the SMS code, the SMS button shows, and '\0' turns masking off so
            // the password shows in clear text.
            radioLoginRegister.EditValueChanged += (sender, e) =>
            {
                textShopTel.Focus();
                textShopTel.SelectAll();
                textShopTel.Text = "";
                textUserTel.Text = "";
                textPassword.Text = "";

                if (radioLoginRegister.SelectedIndex == 0)
                {
                    EditorHelper.SetButtonEditCaption(textUserTel, "店员手机：");
                    textUserTel.Properties.Buttons[2].Visible = false;
                    textPassword.Properties.PasswordChar = '*';
                    buttonOK.Text = "登录";
                    labelForgetPassword.Visible = true;
                }
                else
                {
                    EditorHelper.SetButtonEditCaption(textUserTel, "验证码：");
                    textUserTel.Properties.Buttons[2].Visible = true;
                    textPassword.Properties.PasswordChar = '\0';
                    buttonOK.Text = "注册";
                    labelForgetPassword.Visible = false;
                }
            };

            buttonOK.Click += (sender, e) => OKClick();
            picClose.Click += (sender, e) => this.DialogResult = DialogResult.No;
            labelForgetPassword.Click += (sender, e) =>
            {
                // The forgot-password dialog is pre-filled with the trimmed phones. Only when it
                // returns Yes are the phones copied back, leaving focus on the password field.
                using (ForgetPasswordForm f = new ForgetPasswordForm())
                {
                    f.shopTel = textShopTel.Text.Trim();
                    f.userTel = textUserTel.Text.Trim();
                    if (f.ShowDialog() == DialogResult.Yes)
                    {
                        textShopTel.Text = f.shopTel;
                        textUserTel.Text = f.userTel;
                        textPassword.Focus();
                        textPassword.SelectAll();
                    }
                }
            };

            #region 定时器

            // The SMS button starts hidden to match the initial login mode; the radio handler
            // toggles it afterwards.
            textUserTel.Properties.Buttons[2].Visible = false;
            // Each one-second tick lowers the count and shows it on the SMS button. Starting from
            // 60, the button shows 59 down to 1, and the tick that reaches 0 restores it through
            // StopTimer.
            timer.Tick += (sender, e) =>
            {
                if (--smsSec > 0)
                    textUserTel.Properties.Buttons[2].Caption = smsSec + "";
                else
                    StopTimer();
            };
            // Before a code is sent, the shop phone must be non-empty, pass the mobile-number
            // check and not already belong to a shop. Each failure marks the field and returns
            // without sending.
            textUserTel.Properties.Buttons[2].Click += (sender, e) =>
            {
                string shopTel = ValidateHelper.ValidateEditNullError(dxErrorProvider, textShopTel);
                if (string.IsNullOrEmpty(shopTel))
                    return;
                else if (!RegexHelper.IsMobilePhone(textShopTel.Text))
                {
                    dxErrorProvider.SetError(textShopTel, "请输入正确的手机号");
                    textShopTel.Focus();
                    textShopTel.SelectAll();
                    return;
                }

                var dt = DataManager.sharedInstance.GetShopByTel(shopTel);
                if (dt.Rows.Count > 0)
                {
                    dxErrorProvider.SetError(textShopTel, "手机已注册");
                    textShopTel.Focus();
                    textShopTel.SelectAll();
                    return;
                }
                SendSMSVerificationCode(shopTel);
                textUserTel.Focus();
                textUserTel.SelectAll();
            };

            #endregion
        }

        /// <summary>
        /// Starts the countdown before the send so the button is locked during the call. The result
        /// tuple gives the code first. When its second item is true, the countdown, stored code and
        /// phone are all reset, and the third item is shown with a prompt to contact support.
        /// </summary>
        private void SendSMSVerificationCode(string tel)
        {
            StartTimer();

            var res = SMSHelper.SendSMSVerificationCode(tel);
            verificationCode = res.Item1;
            registerTel = tel;
            if (res.Item2)
            {
                StopTimer();
                verificationCode = null;
                registerTel = null;
                MessageBoxHelper.ShowInformation(string.Format("{0}。请联系客服。", res.Item3), "消息");
            }
        }
        /// <summary>
        /// Locks the SMS button and starts the countdown from 60; with the 1000 ms timer interval
        /// this lasts about a minute.
        /// </summary>
        private void StartTimer()
        {
            smsSec = 60;
            textUserTel.Properties.Buttons[2].Caption = "60";
            textUserTel.Properties.Buttons[2].Enabled = false;
            timer.Enabled = true;
        }
        /// <summary>
        /// Restores the SMS button's caption, enables it and stops the timer. It is called when the
        /// countdown ends, when a send is reset, and before closing after a successful login or
        /// registration.
        /// </summary>
        private void StopTimer()
        {
            smsSec = 0;
            textUserTel.Properties.Buttons[2].Caption = "获取验证码";
            textUserTel.Properties.Buttons[2].Enabled = true;
            timer.Enabled = false;
        }

        /// <summary>
        /// Validates in field order and returns at the first failure, leaving the error icon and
        /// focus on that field. The shop phone check is shared; SelectedIndex then picks login (0)
        /// or register (1).
        /// </summary>
        private void OKClick()
        {
            string shopTel = ValidateHelper.ValidateEditNullError(dxErrorProvider, textShopTel);
            if (string.IsNullOrEmpty(shopTel))
                return;
            else if (!RegexHelper.IsMobilePhone(shopTel))
            {
                dxErrorProvider.SetError(textShopTel, "请输入正确的手机号");
                textShopTel.Focus();
                textShopTel.SelectAll();
                return;
            }

            if (radioLoginRegister.SelectedIndex == 0)//登录
            {
                string userTel = ValidateHelper.ValidateEditNullError(dxErrorProvider, textUserTel);
                if (string.IsNullOrEmpty(userTel))
                    return;
                else if (!RegexHelper.IsMobilePhone(userTel))
                {
                    dxErrorProvider.SetError(textUserTel, "请输入正确的手机号");
                    textUserTel.Focus();
                    textUserTel.SelectAll();
                    return;
                }

                string passWord = ValidateHelper.ValidateEditNullError(dxErrorProvider, textPassword);
                if (string.IsNullOrEmpty(passWord))
                    return;
                else if (passWord.Length < 6)
                {
                    dxErrorProvider.SetError(textPassword, "请输入6位或6位以上的密码");
                    textPassword.Focus();
                    textPassword.SelectAll();
                    return;
                }

                // The shop is found by phone, then the staff user is looked up by that shop's ID
                // and the staff phone. Column names are uppercased in code, so "ShopID" reads the
                // column SHOPID.
                var dtShop = DataManager.sharedInstance.GetShopByTel(shopTel);
                if (dtShop.Rows.Count == 0)
                {
                    dxErrorProvider.SetError(textShopTel, "手机不存在");
                    textShopTel.Focus();
                    textShopTel.SelectAll();
                    return;
                }
                var dt = DataManager.sharedInstance.GetUserByShopIDAndTel(dtShop.Rows[0]["ShopID".ToUpper()].ToString(), userTel);
                if (dt.Rows.Count == 0)
                {
                    dxErrorProvider.SetError(textUserTel, "手机不存在");
                    textUserTel.Focus();
                    textUserTel.SelectAll();
                }
                else if (!UserModel.CheckPassWord(textPassword.Text, dt.Rows[0]["PassWord".ToUpper()].ToString()))
                {
                    dxErrorProvider.SetError(textPassword, "密码不正确");
                    textPassword.Focus();
                    textPassword.SelectAll();
                }
                else
                {
                    ShowLoading();
                    // On success both models are published on DataManager. PassWord is then
                    // overwritten with the typed text, so the in-memory model holds what the user
                    // entered rather than the stored column value.
                    DataManager.shopModel = ShopModel.ConvertDataRowToModel(dtShop.Rows[0]);
                    DataManager.userModel = UserModel.ConvertDataRowToModel(dt.Rows[0]);
                    DataManager.userModel.PassWord = textPassword.Text;
                    StopTimer();
                    HideLoading();
                    this.DialogResult = DialogResult.Yes;
                }
            }
            else //注册
            {
                // In register mode the staff field carries the SMS code. It must be exactly six
                // characters and equal the code stored by SendSMSVerificationCode.
                string verification = ValidateHelper.ValidateEditNullError(dxErrorProvider, textUserTel);
                if (string.IsNullOrEmpty(verification))
                    return;
                else if (verification.Length != 6)
                {
                    dxErrorProvider.SetError(textUserTel, "请输入6位验证码");
                    textUserTel.Focus();
                    textUserTel.SelectAll();
                    return;
                }
                else if (verificationCode != verification)
                {
                    dxErrorProvider.SetError(textUserTel, "验证码不正确");
                    textUserTel.Focus();
                    textUserTel.SelectAll();
                    return;
                }

                string password = ValidateHelper.ValidateEditNullError(dxErrorProvider, textPassword);
                if (string.IsNullOrEmpty(password))
                    return;
                else if (password.Length < 6)
                {
                    dxErrorProvider.SetError(textPassword, "请输入6位或6位以上的密码");
                    textPassword.Focus();
                    textPassword.SelectAll();
                    return;
                }

                // The phone is checked again for an existing shop. It must also equal the number
                // the code was sent to, so changing the shop phone after requesting a code is
                // rejected.
                var dtShop = DataManager.sharedInstance.GetShopByTel(shopTel);
                if (dtShop.Rows.Count > 0)
                {
                    dxErrorProvider.SetError(textShopTel, "手机已注册");
                    textShopTel.Focus();
                    textShopTel.SelectAll();
                }
                else if (shopTel != registerTel)
                {
                    dxErrorProvider.SetError(textShopTel, "店铺手机与获取验证手机不一致");
                    textShopTel.Focus();
                    textShopTel.SelectAll();
                }
                else
                {
                    ShowLoading();

                    // dtShop came back with no rows from the lookup above, so the new shop row is
                    // its only row. A fresh GUID becomes the shop ID shared by the admin user row
                    // and, through shopModel, by all seed rows.
                    DataRow smRow = dtShop.NewRow();
                    smRow["ShopID".ToUpper()] = Guid.NewGuid();
                    smRow["Tel".ToUpper()] = shopTel;
                    dtShop.Rows.Add(smRow);
                    // The user table is fetched for the new shop ID, and its NewRow builds the
                    // admin user row.
                    var dtUser = DataManager.sharedInstance.GetUserByShopIDAndTel(smRow["ShopID".ToUpper()].ToString(), shopTel);
                    DataRow suRow = dtUser.NewRow();
                    suRow["ShopID".ToUpper()] = smRow["ShopID".ToUpper()];
                    suRow["UserID".ToUpper()] = Guid.NewGuid();
                    suRow["UserName".ToUpper()] = "管理员";
                    suRow["Tel".ToUpper()] = shopTel;
                    // The stored password is the HashPassWord output, and this user is flagged
                    // with IsAdmin set to 1.
                    suRow["PassWord".ToUpper()] = UserModel.HashPassWord(password);
                    suRow["IsAdmin".ToUpper()] = 1;
                    dtUser.Rows.Add(suRow);
                    // Shop and user rows are saved in one UpdateDataTable call, before the models
                    // are built from those same rows.
                    DataHelper.UpdateDataTable(dtShop, dtUser);

                    // shopModel must be set here, before the seed loops, because each seed row
                    // reads DataManager.shopModel.ShopID.
                    DataManager.shopModel = ShopModel.ConvertDataRowToModel(smRow);
                    DataManager.userModel = UserModel.ConvertDataRowToModel(suRow);
                    DataManager.userModel.PassWord = password;

                    //初始化商品品牌
                    var dtBrand = DataManager.sharedInstance.GetProductBrand();
                    // Each seed row gets a new MasterID GUID and a 1-based SerialNumber that
                    // follows array order; here the three brands get 1, 2 and 3.
                    var brands = new string[] { "阿迪达斯", "耐克", "李宁" };
                    for (int i = 0; i < brands.Length; i++)
                    {
                        DataRow row = dtBrand.NewRow();
                        row["ShopID".ToUpper()] = DataManager.shopModel.ShopID;
                        row["MasterID".ToUpper()] = Guid.NewGuid();
                        row["ProductBrand".ToUpper()] = brands[i];
                        row["SerialNumber".ToUpper()] = i + 1;
                        dtBrand.Rows.Add(row);
                    }
                    //初始化商品名称
                    var dtName = DataManager.sharedInstance.GetProductName();
                    var names = new string[] { "足球鞋", "篮球鞋", "跑步鞋" };
                    for (int i = 0; i < names.Length; i++)
                    {
                        DataRow row = dtName.NewRow();
                        row["ShopID".ToUpper()] = DataManager.shopModel.ShopID;
                        row["MasterID".ToUpper()] = Guid.NewGuid();
                        row["ProductName".ToUpper()] = names[i];
                        row["SerialNumber".ToUpper()] = i + 1;
                        dtName.Rows.Add(row);
                    }                    
                    //初始化商品颜色
                    var dtColor = DataManager.sharedInstance.GetProductColor();
                    var colors = new string[] { "黑", "白", "红" };
                    for (int i = 0; i < colors.Length; i++)
                    {
                        DataRow row = dtColor.NewRow();
                        row["ShopID".ToUpper()] = DataManager.shopModel.ShopID;
                        row["MasterID".ToUpper()] = Guid.NewGuid();
                        row["ProductColor".ToUpper()] = colors[i];
                        row["SerialNumber".ToUpper()] = i + 1;
                        dtColor.Rows.Add(row);
                    }                    
                    //初始化商品尺码
                    var dtSize = DataManager.sharedInstance.GetProductSize();
                    // Thirteen sizes, 34 through 46, get SerialNumber 1 through 13.
                    var sizes = new string[] { "34", "35", "36", "37", "38", "39", "40", "41", "42", "43", "44", "45", "46" };
                    for (int i = 0; i < sizes.Length; i++)
                    {
                        DataRow row = dtSize.NewRow();
                        row["ShopID".ToUpper()] = DataManager.shopModel.ShopID;
                        row["MasterID".ToUpper()] = Guid.NewGuid();
                        row["ProductSize".ToUpper()] = sizes[i];
                        row["SerialNumber".ToUpper()] = i + 1;
                        dtSize.Rows.Add(row);
                    }
                    // All four seed tables are written together, after every row has been added.
                    DataHelper.UpdateDataTable(dtBrand, dtName, dtColor, dtSize);

                    StopTimer();
                    HideLoading();
                    this.DialogResult = DialogResult.Yes;
                }
            }
        }

        #region SplashScreenManager

        /// <summary>
        /// Sets SqlServerHelper's default connection string from the "defaultConnectionString"
        /// entry. It then creates both splash managers and calls the matching hide method on each.
        /// </summary>
        private void InitSplashScreenManager()
        {
            SqlServerHelper.defaultConnectionString = SqlServerHelper.GetConnectionString("defaultConnectionString");

            splashScreenManagerLoading = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(UI.LoadingForm), true, true);
            // The loading form waits 500 ms before closing; the toast closes without delay.
            splashScreenManagerLoading.ClosingDelay = 500;
            HideLoading();

            splashScreenManagerMessage = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(UI.ToastForm), true, true);
            splashScreenManagerMessage.ClosingDelay = 0;
            HideMessage();
        }

        /// <summary>
        /// Guarded by IsSplashFormVisible, so a repeated show or hide call does nothing instead of
        /// opening or closing a form twice.
        /// </summary>
        public void ShowLoading()
        {
            if (!splashScreenManagerLoading.IsSplashFormVisible)
                splashScreenManagerLoading.ShowWaitForm();
        }
        public void HideLoading()
        {
            if (splashScreenManagerLoading.IsSplashFormVisible)
                splashScreenManagerLoading.CloseWaitForm();
        }

        public void ShowMessage()
        {
            if (!splashScreenManagerMessage.IsSplashFormVisible)
                splashScreenManagerMessage.ShowWaitForm();
        }
        public void HideMessage()
        {
            if (splashScreenManagerMessage.IsSplashFormVisible)
                splashScreenManagerMessage.CloseWaitForm();
        }

        /// <summary>
        /// Returns immediately: a new thread shows the toast, sets its caption, sleeps for during
        /// milliseconds (default 1000) and hides it.
        /// </summary>
        public void ShowMessageAutoHide(string message = "操作成功", int during = 1000)
        {
            new Thread(() =>
            {
                ShowMessage();
                splashScreenManagerMessage.SetWaitFormCaption(message);
                Thread.Sleep(during);
                HideMessage();
            }).Start();
        }

        #endregion

        /// <summary>
        /// Disposes the designer container, which owns the error provider and timer created with
        /// it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: a 3-column table fills the 1280x720 borderless, maximized form. It has
        /// a fixed 400-pixel center column and a fixed 300-pixel middle row holding the input
        /// panel, and the countdown timer's 1000 ms interval is set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.picClose = new DevExpress.XtraEditors.PictureEdit();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelForgetPassword = new System.Windows.Forms.Label();
            this.textUserTel = new DevExpress.XtraEditors.ButtonEdit();
            this.radioLoginRegister = new DevExpress.XtraEditors.RadioGroup();
            this.buttonOK = new DevExpress.XtraEditors.SimpleButton();
            this.textShopTel = new DevExpress.XtraEditors.ButtonEdit();
            this.textPassword = new DevExpress.XtraEditors.ButtonEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picClose.Properties)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textUserTel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioLoginRegister.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textShopTel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textPassword.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // dxErrorProvider
            // 
            this.dxErrorProvider.ContainerControl = this;
            // 
            // picClose
            // 
            this.picClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picClose.EditValue = global::UI.Properties.Resources.Close;
            this.picClose.Location = new System.Drawing.Point(1245, 12);
            this.picClose.Name = "picClose";
            this.picClose.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.picClose.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picClose.Properties.ZoomAccelerationFactor = 1D;
            this.picClose.Size = new System.Drawing.Size(23, 23);
            this.picClose.TabIndex = 26;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tableLayoutPanel1.BackgroundImage")));
            this.tableLayoutPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 400F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 300F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1280, 720);
            this.tableLayoutPanel1.TabIndex = 28;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.labelForgetPassword);
            this.panel1.Controls.Add(this.textUserTel);
            this.panel1.Controls.Add(this.radioLoginRegister);
            this.panel1.Controls.Add(this.buttonOK);
            this.panel1.Controls.Add(this.textShopTel);
            this.panel1.Controls.Add(this.textPassword);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(707, 213);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(394, 294);
            this.panel1.TabIndex = 28;
            // 
            // labelForgetPassword
            // 
            this.labelForgetPassword.AutoSize = true;
            this.labelForgetPassword.Font = new System.Drawing.Font("微软雅黑", 9F);
            this.labelForgetPassword.ForeColor = System.Drawing.SystemColors.Highlight;
            this.labelForgetPassword.Location = new System.Drawing.Point(267, 250);
            this.labelForgetPassword.Name = "labelForgetPassword";
            this.labelForgetPassword.Size = new System.Drawing.Size(56, 17);
            this.labelForgetPassword.TabIndex = 10;
            this.labelForgetPassword.Text = "忘记密码";
            // 
            // textUserTel
            // 
            this.textUserTel.EditValue = "";
            this.textUserTel.Location = new System.Drawing.Point(73, 149);
            this.textUserTel.Name = "textUserTel";
            this.textUserTel.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.textUserTel.Properties.Appearance.Options.UseFont = true;
            serializableAppearanceObject1.Font = new System.Drawing.Font("微软雅黑", 10F);
            serializableAppearanceObject1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            serializableAppearanceObject1.Options.UseFont = true;
            serializableAppearanceObject1.Options.UseForeColor = true;
            serializableAppearanceObject2.Font = new System.Drawing.Font("微软雅黑", 10F);
            serializableAppearanceObject2.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            serializableAppearanceObject2.Options.UseFont = true;
            serializableAppearanceObject2.Options.UseForeColor = true;
            serializableAppearanceObject3.Font = new System.Drawing.Font("微软雅黑", 10F);
            serializableAppearanceObject3.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            serializableAppearanceObject3.Options.UseFont = true;
            serializableAppearanceObject3.Options.UseForeColor = true;
            serializableAppearanceObject4.Font = new System.Drawing.Font("微软雅黑", 10F);
            serializableAppearanceObject4.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            serializableAppearanceObject4.Options.UseFont = true;
            serializableAppearanceObject4.Options.UseForeColor = true;
            this.textUserTel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "获取验证码", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, true)});
            this.textUserTel.Size = new System.Drawing.Size(250, 28);
            this.textUserTel.TabIndex = 1;
            // 
            // radioLoginRegister
            // 
            this.radioLoginRegister.EditValue = true;
            this.radioLoginRegister.Location = new System.Drawing.Point(105, 30);
            this.radioLoginRegister.Name = "radioLoginRegister";
            this.radioLoginRegister.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioLoginRegister.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioLoginRegister.Properties.Appearance.Options.UseBackColor = true;
            this.radioLoginRegister.Properties.Appearance.Options.UseFont = true;
            this.radioLoginRegister.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radioLoginRegister.Properties.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
            this.radioLoginRegister.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "登录"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "注册")});
            this.radioLoginRegister.Size = new System.Drawing.Size(250, 26);
            this.radioLoginRegister.TabIndex = 9;
            // 
            // buttonOK
            // 
            this.buttonOK.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.buttonOK.Appearance.Options.UseFont = true;
            this.buttonOK.Location = new System.Drawing.Point(73, 217);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(250, 30);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Text = "登录";
            // 
            // textShopTel
            // 
            this.textShopTel.EditValue = "";
            this.textShopTel.Location = new System.Drawing.Point(73, 115);
            this.textShopTel.Name = "textShopTel";
            this.textShopTel.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.textShopTel.Properties.Appearance.Options.UseFont = true;
            this.textShopTel.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.textShopTel.Size = new System.Drawing.Size(250, 28);
            this.textShopTel.TabIndex = 0;
            // 
            // textPassword
            // 
            this.textPassword.Location = new System.Drawing.Point(73, 183);
            this.textPassword.Name = "textPassword";
            this.textPassword.Properties.Appearance.Font = new System.Drawing.Font("微软雅黑", 12F);
            this.textPassword.Properties.Appearance.Options.UseFont = true;
            this.textPassword.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.textPassword.Properties.PasswordChar = '*';
            this.textPassword.Size = new System.Drawing.Size(250, 28);
            this.textPassword.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(3, 670);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(5);
            this.label1.Size = new System.Drawing.Size(698, 50);
            this.label1.TabIndex = 30;
            this.label1.Text = "版权所有：示例软件有限公司  联系电话：00000000000  扫描屏幕下方微信和QQ二维码加获得更多服务支持  版本1.00.0000";
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BackColor = System.Drawing.Color.Transparent;
            this.panel3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel3.BackgroundImage")));
            this.panel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panel3.Location = new System.Drawing.Point(1107, 547);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(170, 170);
            this.panel3.TabIndex = 31;
            // 
            // timer
            // 
            this.timer.Interval = 1000;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panel2.Location = new System.Drawing.Point(931, 547);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(170, 170);
            this.panel2.TabIndex = 32;
            // 
            // LoginForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1280, 720);
            this.Controls.Add(this.picClose);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "LoginForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "登录";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picClose.Properties)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textUserTel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioLoginRegister.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textShopTel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textPassword.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
