#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    ///ResetPassword 的类
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class ResetPassword : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
        
        /// <summary>
        ///control1 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        
        /// <summary>
        ///cookieexists 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden cookieexists;
        
        /// <summary>
        ///TopMenu 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::TopMenu TopMenu;
        
        /// <summary>
        ///scriptManager1 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.ScriptManager scriptManager1;
        
        /// <summary>
        ///updateProgress1 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.UpdateProgress updateProgress1;
        
        /// <summary>
        ///OkButton 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Button OkButton;
        
        /// <summary>
        ///LogoutButton 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Button LogoutButton;
        
        /// <summary>
        ///Panel1 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Panel Panel1;
        
        /// <summary>
        ///ModalPopupExtender1 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::AjaxControlToolkit.ModalPopupExtender ModalPopupExtender1;
        
        /// <summary>
        ///hiddenButton 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Button hiddenButton;
        
        /// <summary>
        ///hiddenButton1 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Button hiddenButton1;
        
        /// <summary>
        ///updatePanelHidden 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.UpdatePanel updatePanelHidden;
        
        /// <summary>
        ///txtEmail 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        
        /// <summary>
        ///valRequiredEmail 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator valRequiredEmail;
        
        /// <summary>
        ///valRegExEmail 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::Sample.Web.UI.Compatibility.RegularExpressionValidator valRegExEmail;
        
        /// <summary>
        ///lblPicture 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Label lblPicture;
        
        /// <summary>
        ///tblPicture 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.HtmlControls.HtmlTable tblPicture;
        
        /// <summary>
        ///lblChar 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Label lblChar;
        
        /// <summary>
        ///txtChar 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.TextBox txtChar;
        
        /// <summary>
        ///valRequiredChar 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::Sample.Web.UI.Compatibility.RequiredFieldValidator valRequiredChar;
        
        /// <summary>
        ///btnResetPassword 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Button btnResetPassword;
        
        /// <summary>
        ///lblErrorMessage 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Label lblErrorMessage;
        
        /// <summary>
        ///lblSuccessMessage 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Label lblSuccessMessage;
        
        /// <summary>
        ///PanelForgotPassword 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Panel PanelForgotPassword;
        
        /// <summary>
        ///updatePanelForgotPassword 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.UpdatePanel updatePanelForgotPassword;
        
        /// <summary>
        ///Footer 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::Footer Footer;
        
        /// <summary>
        ///form1 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        /// <summary>
        ///Profile 属性。
        ///</summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        ///ApplicationInstance 属性。
        ///</summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            get {
                return this.Context.ApplicationInstance;
            }
        }
        /// <summary>
        ///Page_Load 方法。
        ///</summary>
        protected void Page_Load(object sender, global::System.EventArgs e) {
            btnResetPassword.UseSubmitBehavior = false;
        }
        /// <summary>
        ///btnResetPassword_Click 方法。
        ///</summary>
        protected void btnResetPassword_Click(object sender, global::System.EventArgs e) {
            if (!this.Page.IsValid) {
                lblSuccessMessage.Text = "";
                lblErrorMessage.Text = "";
                return;
            }
            string captcha = global::System.Convert.ToString(Session["CaptchaImageText"]);
            Session.Remove("CaptchaImageText");
            if (txtChar.Visible && (captcha == "" || txtChar.Text != captcha)) {
                lblSuccessMessage.Text = "";
                lblErrorMessage.Text = "<img src='images/error.gif' border=0 align=absmiddle />Password reset failed. Please try again.";
                return;
            }
            string newPassword = global::Users.ResetPassword(txtEmail.Text);
            if (!newPassword.Equals("")) {
                global::Emails.SendEmail_ResetPassword(txtEmail.Text, txtEmail.Text, newPassword);
                lblSuccessMessage.Text = "<img src='images/info.gif' border=0 align=absmiddle />Your new password has been sent to your email address.";
                lblErrorMessage.Text = "";
                return;
            }
            lblSuccessMessage.Text = "";
            lblErrorMessage.Text = "<img src='images/error.gif' border=0 align=absmiddle />Password reset failed. Please try again.";
        }
        /// <summary>
        ///hiddenButton1_Click 方法。
        ///</summary>
        protected void hiddenButton1_Click(object sender, global::System.EventArgs e) {
        }
    }
}

#pragma warning restore 1591
