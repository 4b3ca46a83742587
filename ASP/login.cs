#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    ///login 的类
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class login : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
        
        /// <summary>
        ///control1 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        
        /// <summary>
        ///fileCount 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden fileCount;
        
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
        ///LoginAndSignup 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::LoginAndSignup LoginAndSignup;
        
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
            // The getter reads Context on every call and caches nothing on the page.
            get {
                // Null passes through this cast unchanged; any other profile type not derived from
                // DefaultProfile throws InvalidCastException here.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        ///ApplicationInstance 属性。
        ///</summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            // Computed per call with no backing field.
            get {
                // Returns the HttpApplication that the current request's context points to.
                return this.Context.ApplicationInstance;
            }
        }
        /// <summary>
        ///Page_Load 方法。
        ///</summary>
        protected void Page_Load(object send, global::System.EventArgs e) {
        }
    }
}

#pragma warning restore 1591
