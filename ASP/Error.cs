#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    ///Error 的类
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class Error : global::System.Web.UI.Page, global::System.Web.SessionState.IRequiresSessionState {
        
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
        ///scriptManager1 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.ScriptManager scriptManager1;
        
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
        ///lblJavaScriptErr 控件。
        ///自动生成的字段。
        ///若要进行修改，请将字段声明从设计器文件移到代码隐藏文件。
        ///</summary>
        protected global::System.Web.UI.WebControls.Label lblJavaScriptErr;
        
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
        ///Page_Load 方法。
        ///</summary>
        protected void Page_Load(object sender, global::System.EventArgs e) {
        }
        /// <summary>
        ///hiddenButton1_Click 方法。
        ///</summary>
        protected void hiddenButton1_Click(object sender, global::System.EventArgs e) {
        }
        /// <summary>
        ///Profile 属性。
        ///</summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            // Each read goes back to the current request's Context, so nothing is cached on the
            // page and the value always belongs to the request being served.
            get {
                // The explicit cast passes a null profile through as null, but a profile object
                // whose type does not derive from DefaultProfile makes this getter throw
                // InvalidCastException instead of returning.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        /// <summary>
        ///ApplicationInstance 属性。
        ///</summary>
        protected global::System.Web.HttpApplication ApplicationInstance {
            // Read-only and recomputed on every call; the page holds no reference of its own to
            // the application object.
            get {
                // Yields the HttpApplication instance that the pipeline is using for this request.
                return this.Context.ApplicationInstance;
            }
        }
    }
}

#pragma warning restore 1591
