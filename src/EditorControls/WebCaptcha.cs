using System;
using System.Text;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.ComponentModel;
using Infragistics.Web.UI.ListControls;
using System.Drawing.Design;
using Infragistics.Web.UI.Framework;
using System.Web.UI.Design;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Web;
using System.IO;
using System.Web.Configuration;
using System.Web.SessionState;
using Infragistics.Web.UI.EditorControls;

[assembly: System.Web.UI.WebResource(Infragistics.Web.UI.EditorControls.CalendarAssemblyRef.CalendarFolder + "." + Infragistics.Web.UI.EditorControls.CalendarAssemblyRef.CalendarBehavior, "text/javascript")]

namespace Infragistics.Web.UI.EditorControls
{
	/// <summary>
	/// A control that helps protects a Web-based form from spam and spam bots.
	/// </summary>
	[ToolboxBitmap(typeof(WebCaptcha), "WebCaptcha.png")]
	[ValidationProperty("InputValue")]
	[LicenseProvider(typeof(Infragistics.Web.UI.Framework.UltraLicenseProvider))]
	[ToolboxData("<{0}:WebCaptcha runat=\"server\" Width=\"250px\"></{0}:WebCaptcha>")]
	[UltraLicense("WebCaptcha")]
	[PersistChildren(false)]
	[ParseChildren(true)]
	[Designer("Infragistics.Web.UI.Design.WebCaptchaDesigner,Fensarix.Web.Design.v13.2, Version=13.2.20132.2187, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
	public class WebCaptcha : Infragistics.Web.UI.Framework.ControlMain, IValidator, IPostBackDataHandler, INamingContainer
	{
		// service vars
		WebTextEditor _textEditor;
		System.Web.UI.WebControls.TextBox _textBox;
		CaptchaImageSettings _imageSettings= null;
		SubmitButton _submitButton;
		CaptchaImageButton _refreshButton;
		CaptchaImageButton _audioButton;
		bool _isValid = false;
		object[] _controlState;

        /// <summary>
        /// Default for FormSubmissionTimeoutSeconds when nothing is stored.
        /// </summary>
        public const Int32 DefaultFormSubmissionTimeoutSeconds = 10;

		// these values we need right away
		/// <summary>
		/// Represents the default captcha image regeneration timeout value in seconds.
		/// </summary>
		internal const int DefaultCaptchaImageRegenerationTimeout = 600;

		internal const string RefreshButtonImageUrl = "igc_RefreshButton.gif";
		internal const string RefreshButtonHoverImageUrl = "igc_RefreshButton.gif";
		internal const string RefreshButtonPressedImageUrl = "igc_RefreshButton.gif";
		internal const string RefreshButtonDisabledImageUrl = "igc_RefreshButton.gif";
		internal const string AudioButtonImageUrl = "igc_AudioButton.gif";
		internal const string AudioButtonHoverImageUrl = "igc_AudioButton.gif";
		internal const string AudioButtonPressedImageUrl = "igc_AudioButton.gif";
		internal const string AudioButtonDisabledImageUrl = "igc_AudioButton.gif";

		internal const string DefaultValidationGroup = "";

		/// <summary>
		/// Ctor
		/// </summary>
		public WebCaptcha()
		{			
			_textEditor = new WebTextEditor();
			_textEditor.ReadOnly = false;
			_textEditor.TextMode = TextBoxMode.SingleLine;
			_textEditor.ID = this.ID + "_editor";
			this._textEditor.Width = CaptchaImageSettings.DefaultImageWidth;
			_textEditor.NullText = SR.GetString("LS_C_DefaultNullText");
			// Added code for the _textBox object, needed both on the client and server
			// The _textBox object is now created on the server only
			_textBox = new System.Web.UI.WebControls.TextBox();
			_textBox.Text = string.Empty;
			_textBox.ID = this.ID + "_textbox";
			// Display none and visibility hidden are both set so the box stays invisible to users.
			_textBox.Style.Add( HtmlTextWriterStyle.Display,"none");
			_textBox.Style.Add(HtmlTextWriterStyle.Visibility, "hidden");				
		}

        /// <summary>
        /// Gets an object that allows you to wire up client-side events. 
        /// </summary>
        [LocalizedCategory("LC_Behavior")]
        [LocalizedDescription("LD_ClientEvents")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public CaptchaClientEvents ClientEvents
        {
            get
            {
                return (CaptchaClientEvents)this.GetClientEventsObject();
            }
        }

        /// <summary>
        /// Called by the design-time serializer to create an instance of the client events object.
        /// </summary>
        /// <returns></returns>
        protected override Infragistics.Web.UI.Framework.ClientEventsBase CreateClientEvents()
        {
            return new CaptchaClientEvents(this, this.IsTrackingViewState);
        }

        /// <summary>
        /// Gets or sets a flag that enables regeneration of the captcha image.
        /// </summary>
        [LocalizedDescription("LD_C_P_EnableCaptchaImageRegeneration")]
		[DefaultValue(false)]
        [LocalizedCategory("LC_Behavior")]
		public bool EnableCaptchaImageRegeneration
		{
			get { return (bool)RunBot.GetValue("igc_cig", false); }
			set { RunBot.SetValue("igc_cig", value); }
		}

		/// <summary>
		/// Gets/sets the time from when the Captcha challenge is provided to the client to the time the form data is submitted at which point the Captcha Image regenerates (to help prevent file dynamic-file collection spam). Default is 600 seconds (10 minutes).
		/// </summary>
		[LocalizedDescription("LD_C_P_CaptchaImageRegenerationTimeout")]		
        [DefaultValue(DefaultCaptchaImageRegenerationTimeout)]
        [LocalizedCategory("LC_Behavior")]
		public int CaptchaImageRegenerationTimeout
		{
			get { return (int)RunBot.GetValue("igc_cigt", DefaultCaptchaImageRegenerationTimeout); }
			set { RunBot.SetValue("igc_cigt", value); }
		}

		/// <summary>
		/// Gets or sets the path of dictionary. Default value is "dictionary.txt".
		/// </summary>
        internal const string DefaultDictionaryPath = "dictionary.txt";
		[DefaultValue(DefaultDictionaryPath)]
        [LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_C_P_CaptchaDictionaryPath")]
		public string CaptchaDictionaryPath
		{
			get { return (string)RunBot.GetValue("igc_cdp", DefaultDictionaryPath); }
			set { RunBot.SetValue("igc_cdp", value); }
		}	
		
		/// <summary>
		/// Gets or sets the dictionary mode for Captcha's image. Default value is CaptchaDictionaryMode.Off.
		/// </summary>
		[DefaultValue(typeof(CaptchaDictionaryMode), "Off")]
        [LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_C_P_CaptchaDictionaryMode")]
		public CaptchaDictionaryMode CaptchaDictionaryMode
		{
			get { return (CaptchaDictionaryMode)RunBot.GetValue("igc_cdm", (int)CaptchaDictionaryMode.Off); }
			set { RunBot.SetValue("igc_cdm", value); }
		}

		internal List<string> DictionaryWords
		{
			get { return (List<string>)RunBot.GetValue("igc_cdw", (object)null); }
			set { RunBot.SetValue("igc_cdw", value); }
		}

		internal Dictionary<string, string> DictionaryQuestions
		{
			get { return (Dictionary<string, string>)RunBot.GetValue("igc_cdq", (object)null); }
			set { RunBot.SetValue("igc_cdq", value); }
		}

		internal string[] AllKeys
		{
			get { return (string[])RunBot.GetValue("igc_cak", (object)null); }
			set { RunBot.SetValue("igc_cak", value); }
		}	

		/// <summary>
		/// Gets the captcha image settings.
		/// </summary>
		[LocalizedDescription("LD_C_P_CaptchaImageSettings")]
        [LocalizedCategory("LC_Behavior")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public CaptchaImageSettings CaptchaImageSettings
		{
			get
			{
				if(this._imageSettings == null)
				{
					this._imageSettings = new CaptchaImageSettings();
				}
				return this._imageSettings;
			}
			set
			{
				this._imageSettings = value;	
			}
		}		

		/// <summary>
		/// Gets or sets the value of Captcha.
		/// </summary>
		[DefaultValue("")]
        [LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_C_P_Value")]
		public string Value
		{
			get { return (string)RunBot.GetValue("igc_value", string.Empty); }
			set { RunBot.SetValue("igc_value", value); }
		}

		/// <summary>
		/// Gets or sets the previous value of Captcha.
		/// </summary>
        [LocalizedCategory("LC_Behavior")]
		[DefaultValue("")]
		[LocalizedDescription("LD_P_PreviousValue")]
		protected string PreviousValue
		{
			get
			{
				// On an "IGPage" page the session is never used; the getter returns "" and the
				// setter does nothing.
				if(this.Page.GetType().Name == "IGPage")
				{
					return "";
				}
				else
					return this.Page.Session["igc_prevvalue"] as string;
			}

			set
			{
				if(this.Page.GetType().Name != "IGPage")
				{
					this.Page.Session["igc_prevvalue"] = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the challenge value of Captcha in case of dictionary mode Logical Que-Ans.
		/// </summary>
		[DefaultValue("")]
		internal string ChallengeValue
		{
			get { return (string)RunBot.GetValue("igc_cvalue", string.Empty); }
			set { RunBot.SetValue("igc_cvalue", value); }
		}

		/// <summary>
		/// Protection mode of Captcha. Default value is ProtectionMode.Captcha.
		/// </summary>
		[LocalizedDescription("LD_C_P_ProtectionMode")]
        [LocalizedCategory("LC_Behavior")]
		[DefaultValue(ProtectionMode.Captcha)]
		public ProtectionMode ProtectionMode
		{
			get { return (ProtectionMode)RunBot.GetValue("igc_pm", (object)ProtectionMode.Captcha); }
			set { RunBot.SetValue("igc_pm", value); }
		}
		
		/// <summary>
		/// Gets the input WebTextEditor.
		/// </summary>
		[LocalizedDescription("LD_C_P_InputValueEditor")]
        [LocalizedCategory("LC_Behavior")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public WebTextEditor InputValueEditor
		{
			get
			{
				return this._textEditor;
			}
		}

		
		/// <summary>
		/// Gets or sets the user input value of Captcha from textbox. Default value is empty.
		/// </summary>
		[LocalizedDescription("LD_C_P_InputValue")]
		[DefaultValue("")]
        [LocalizedCategory("LC_Behavior")]
		public string InputValue
		{
			get
			{
				// A non-empty CaptchaEditorID makes an external control the input source. It is
				// looked up with Page.FindControl, and a missing or non-ITextControl control
				// throws.
				if(this.CaptchaEditorID != string.Empty)
				{
					Control ctrl = this.Page.FindControl(this.CaptchaEditorID);

					if (ctrl == null)
						throw new System.Exception(SR.GetString("LD_LE_CannotFindControl"));

					// The control should be an ITextControl.
					if (ctrl is ITextControl == false)
						throw new System.Exception(SR.GetString("LD_LE_ControlNotITextControl"));

					return ((ITextControl)ctrl).Text;
				}
				else
				{
					return this.InputValueEditor.Value.ToString();
				}				
			}
			set
			{
				if (this.CaptchaEditorID != string.Empty)
				{
					Control ctrl = this.Page.FindControl(this.CaptchaEditorID);

					if (ctrl == null)
						throw new System.Exception(SR.GetString("LD_LE_CannotFindControl"));

					// The control should be an ITextControl.
					if (ctrl is ITextControl == false)
						throw new System.Exception(SR.GetString("LD_LE_ControlNotITextControl"));

					((ITextControl)ctrl).Text = value;
				}
				else
				{
					this.InputValueEditor.Value = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the ID of a text control that supplies the user input of Captcha. Default value is empty.
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("LD_C_P_CaptchaEditorID")]
        [LocalizedCategory("LC_Behavior")]		
		public string CaptchaEditorID
		{
			get { return (string)RunBot.GetValue("igc_cei", string.Empty); }
			set { RunBot.SetValue("igc_cei", value); }	
		}		

		internal System.Web.UI.WebControls.TextBox InvisibleTextBox
		{
			get
			{
				return this._textBox;
			}
		}		

		/// <summary>
		/// Gets or sets the user input InvisibleInputTextBoxValue of Captcha from invisible textbox. 
		/// Default value is string.Empty.
		/// </summary>
		[DefaultValue("")]		
		internal string InvisibleTextBoxValue
		{
			get
			{
				return this.InvisibleTextBox.Text;
			}
			set
			{
				this.InvisibleTextBox.Text = value;
			}	
		}


		/// <summary>
		/// Gets or sets the current seconds after form submission. Default value is 0.
		/// </summary>
		[DefaultValue(0)]		
		internal int CurrentFormSubmissionTimeoutSeconds
		{
			get { return (int)RunBot.GetValue(1, 0); }
			set { RunBot.SetValue(1, value); }
		}

		/// <summary>
		/// Gets or sets the FormSubmissionTimeout guid. Default value is string.Empty.
		/// </summary>
		[DefaultValue("")]		
		internal string FormSubmissionTimeoutGuid
		{
			get { return (string)RunBot.GetValue("igc_fstg", string.Empty); }
			set { RunBot.SetValue("igc_fstg", value); }
		}

		/// <summary>
		/// Gets or sets the time(seconds) span captcha accepts as the time elapsed between form submissions. Default value is 10.
		/// </summary>
		[LocalizedDescription("LD_C_P_FormSubmissionTimeoutSeconds")]
		[DefaultValue(DefaultFormSubmissionTimeoutSeconds)]
		public int FormSubmissionTimeoutSeconds
		{
			get
			{
                return (int)RunBot.GetValue("igc_fsts", DefaultFormSubmissionTimeoutSeconds);
            }
            set
            {
                RunBot.SetValue("igc_fsts", value);
			}
		}

		/// <summary>
		/// Gets or sets the path of Captcha sound files. Default value is "".
		/// </summary>
		internal const string DefaultSoundsPath = "";
		[DefaultValue(DefaultSoundsPath)]
        [LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_C_P_CaptchaSoundsPath")]
		public string CaptchaSoundsPath
		{
			get { return (string)RunBot.GetValue("igc_csp", DefaultSoundsPath); }
			set { RunBot.SetValue("igc_csp", value); }	
		}

		/// <summary>
		/// Gets or sets the path where images are loaded from. Default value is "".
		/// </summary>
		internal const string DefaultImagesPath = "";
		[DefaultValue(DefaultImagesPath)]
        [LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_C_P_CaptchaImagesPath")]
		public string CaptchaImagesPath
		{
			get { return (string)RunBot.GetValue("igc_cip", DefaultImagesPath); }
			set { RunBot.SetValue("igc_cip", value); }			
		}

		/// <summary>
		/// ID of error display label. Default value is "".
		/// </summary>
		[DefaultValue("")]
		[LocalizedDescription("LD_C_P_CaptchaErrorLabelID")]
        [LocalizedCategory("LC_Behavior")]
		public string CaptchaErrorLabelID
		{
			get { return (string)RunBot.GetValue("igc_celi", string.Empty); }
			set { RunBot.SetValue("igc_celi", value); }			
		}

		/// <summary>
		/// ID of challenge text display label. Default value is "".
		/// </summary>
		[DefaultValue("")]
        [LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_C_P_CaptchaInfoTextLabel")]
		public string CaptchaInfoTextLabel
		{
			get { return (string)RunBot.GetValue("igc_citl", string.Empty); }
			set { RunBot.SetValue("igc_citl", value); }			
		}

		/// <summary>
		/// Gets the submit button.
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_P_CaptchaSubmitButton")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public SubmitButton SubmitButton
		{
			get
			{
				if(this._submitButton == null)
				{
					this._submitButton = new SubmitButton();
					this._submitButton.Text = SR.GetString("LD_C_S_SubmitButtonText");
				}
				return this._submitButton;
			}
			set
			{
				this._submitButton = value;
			}
		}

		/// <summary>
		/// Gets the refresh button.
		/// </summary>
		[LocalizedDescription("LD_C_P_RefreshButton")]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[NotifyParentProperty(true)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
		public CaptchaImageButton RefreshButton
		{
			get
			{
				if(this._refreshButton == null)
				{
					this._refreshButton = new CaptchaImageButton(RunBot, "RefreshButton", SR.GetString("LS_C_RefreshButton_Alt"));
					this._refreshButton.SetupDefaultImages(RefreshButtonImageUrl, RefreshButtonHoverImageUrl, RefreshButtonPressedImageUrl);
				}
				return this._refreshButton;
			}
		}		

		/// <summary>
		/// Gets the AudioButton
		/// </summary>
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[NotifyParentProperty(true)]
		[LocalizedDescription("LD_C_P_AudioButton")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
		public CaptchaImageButton AudioButton
		{
			get
			{
				if(this._audioButton == null)
				{
					this._audioButton = new CaptchaImageButton(RunBot, "AudioButton", SR.GetString("LS_C_AudioButton_Alt"));
					this._audioButton.SetupDefaultImages(AudioButtonImageUrl, RefreshButtonHoverImageUrl, RefreshButtonPressedImageUrl);
				}
				return this._audioButton;
			}
		}

		/// <summary>
		/// Gets or sets the CaptchaValidationGroup
		/// </summary>
        /// <remarks>
        /// <p class="note"><span>Note:</span>
        /// <span>Captcha can be validated manually using the isValid property which is a client-side value.  The result of the validation will be posted back as part of the page.  Using a validation proprty allows Captcha to fire server-side validation to trigger the page IsValid property.</span>
        /// </p>
        /// </remarks>
        [DefaultValue("")]
        [LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_C_P_CaptchaValidationGroup")]
		public string ValidationGroup
		{
			get { return (string)RunBot.GetValue("igc_vg", DefaultValidationGroup); }
			set { RunBot.SetValue("igc_vg", value); }
		}

		/// <summary>
		/// Creates an instance of the runbot.
		/// </summary>
		/// <returns></returns>
		protected override Infragistics.Web.UI.Framework.RunBot CreateRunBot()
		{
			return new CaptchaBot(this);
		}

		/// <summary>
		/// Creates an instance of the renderer.
		/// </summary>
		/// <returns></returns>
		protected override Infragistics.Web.UI.Framework.RendererBase CreateRenderer()
		{
			return new CaptchaRenderer();
		}

		/// <summary>
		/// Create the control heirachy
		/// <p class="note">In .NET 2.0, you must call the base class's CreateChildControls method if you want the server control to use persisted control state.</p>
		/// </summary>
		protected override void CreateChildControls()
		{
			base.CreateChildControls();

			this.Controls.Add(this.InputValueEditor);

			// Added invisible textbox related code for general Captcha validation.
			// The _textBox object is now created on the server only
			this.Controls.Add(this.InvisibleTextBox);

			// Added the submit button at the server.
			this.Controls.Add(this.SubmitButton);
		}


		/// <summary>
		/// Called when the server control is loaded into its containing page.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			// ASCX control throws an error when we try to support Captcha on ASCX page.
			bool isWebContorlOnASCXPage = false;
			try
			{
				// Session access can itself throw, which the catch treats the same as having no
				// page or session; then no session data is written and no validation runs.
				if (this.Page == null || this.Page.GetType().Name == "IGPage" ||
					this.Page.Session == null) // Cider project does not have any HttpSessionState object.
				{
					isWebContorlOnASCXPage = true;
				}
			}
			catch (Exception)
			{
				isWebContorlOnASCXPage = true;
			}
			if (isWebContorlOnASCXPage)
			{
				return;
			}

			if (this.Page.GetType().Name != "IGPage")
			{
				((HttpSessionState)this.Page.Session)["CaptchaSoundsPath"] = this.CaptchaSoundsPath;			
				((HttpSessionState)this.Page.Session)["CaptchaImagesPath"] = this.CaptchaImagesPath;
			}
			if (this.Page.GetType().Name != "IGPage")
			{
				((HttpSessionState)this.Page.Session)["CaptchaDictionaryMode"] = this.CaptchaDictionaryMode.ToString();
			}			

			// The dictionary file is read only while the matching collection is still null, so a
			// collection already set is not reread.
			if (DictionaryWords == null && this.CaptchaDictionaryMode == CaptchaDictionaryMode.Words)
			{
				this.DictionaryWords = new List<string>();

				if (File.Exists(HttpContext.Current.Server.MapPath(this.CaptchaDictionaryPath)))
				{
					TextReader tr = new StreamReader(HttpContext.Current.Server.MapPath(this.CaptchaDictionaryPath));
					string line = null;
					while ((line = tr.ReadLine()) != null)
					{
						// Every line, including an empty one, becomes a word.
						this.DictionaryWords.Add(line);
					}
					tr.Close();
				}
				
			}
			else if (DictionaryQuestions == null && this.CaptchaDictionaryMode == CaptchaDictionaryMode.LogicalQuestionAnswer)
			{
				this.DictionaryQuestions = new Dictionary<string, string>();

				if (File.Exists(HttpContext.Current.Server.MapPath(this.CaptchaDictionaryPath)))
				{
					TextReader tr = new StreamReader(HttpContext.Current.Server.MapPath(this.CaptchaDictionaryPath));
					string question = null, answer = null;
					// Lines are read in pairs, question then answer. An odd last line is dropped,
					// and a repeated question makes Dictionary.Add throw.
					while ((question = tr.ReadLine()) != null && (answer = tr.ReadLine()) != null)
					{
						this.DictionaryQuestions.Add(question, answer);
					}
					tr.Close();
					// Keys are copied to an array so a random index can select a question;
					// Dictionary keys cannot be indexed.
					AllKeys = new string[DictionaryQuestions.Count];
					DictionaryQuestions.Keys.CopyTo(AllKeys, 0);
				}

			}

			if (this.ValidationGroup != string.Empty)
			{
				// A non-empty group validates through the page. This relies on OnInit having added
				// the captcha to Page.Validators.
				this.Page.Validate(this.ValidationGroup);
			}
			else
			{
				// Validation runs here, after control state has restored Value and before
				// OnPreRender generates the next challenge. The input is therefore checked against
				// the challenge from the previous render.
				this.Validate();
			}

		}
				
		/// <summary>
		/// Creates values before rendering
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPreRender(EventArgs e)
		{
			// ASCX control throws an error when we try to support Captcha on ASCX page.
			bool isWebContorlOnASCXPage = false;
			try
			{
				if (this.Page == null || this.Page.GetType().Name == "IGPage" ||
					this.Page.Session == null) // Cider project does not have any HttpSessionState object.
				{
					isWebContorlOnASCXPage = true;
				}
			}
			catch (Exception)
			{
				isWebContorlOnASCXPage = true;
			}
			// Even when skipping, base.OnPreRender must still run.
			if (isWebContorlOnASCXPage)
			{
				base.OnPreRender(e);
				return;
			}

			// The outgoing Value is kept as PreviousValue before a new challenge replaces it;
			// Validate compares the two on the next postback.
			this.PreviousValue = this.Value;
			
			// if files exist for the images, just pick one randomly and calculate the
			// correct value
			if(this.CaptchaImagesPath != "")
			{
				// This branch is taken whenever CaptchaImagesPath is non-empty, so the dictionary
				// mode is ignored then. If the directory does not exist, Value keeps its previous
				// value.
				if(System.IO.Directory.Exists(System.Web.HttpContext.Current.Server.MapPath(this.CaptchaImagesPath)))
				{					
					string[] paths = System.IO.Directory.GetFiles(System.Web.HttpContext.Current.Server.MapPath(this.CaptchaImagesPath));
					int randomIndex = NextRandomIndex(paths.Length);
					string imagePath =  paths[randomIndex];

					// remove the path off so it seems like a real captcha image
					string currentPath = System.Web.HttpContext.Current.Server.MapPath(this.CaptchaImagesPath);
					// Only the file name remains. Text before its first '.' is the answer and the
					// rest is the extension: "ab12.png" gives Value "ab12" and extension ".png",
					// and "a.b.png" gives "a" and ".b.png". Every file name must contain a '.'.
					imagePath = imagePath.Replace(currentPath + System.IO.Path.DirectorySeparatorChar, "");
					
					if (this.Page.GetType().Name != "IGPage")
					{
						((HttpSessionState)this.Page.Session)["CaptchaImagesPathExtension"] = imagePath.Substring(imagePath.IndexOf('.'), (imagePath.Length - imagePath.IndexOf('.')));
					}
					
					this.Value = imagePath.Substring(0,imagePath.IndexOf('.'));	// remove the image extension

				}
			}
			else if (this.CaptchaDictionaryMode == CaptchaDictionaryMode.Words && DictionaryWords != null && DictionaryWords.Count > 0)
			{				
				// The Words and question branches run only with a non-empty list; otherwise Value
				// keeps its previous value.
				int randomIndex = NextRandomIndex(DictionaryWords.Count);
				this.Value = DictionaryWords[randomIndex];				
			}
			else if (this.CaptchaDictionaryMode == CaptchaDictionaryMode.LogicalQuestionAnswer && DictionaryQuestions != null && DictionaryQuestions.Count > 0)
			{
				int randomIndex = NextRandomIndex(DictionaryQuestions.Count);
				// The answer becomes Value and the question becomes ChallengeValue, so the user is
				// checked against the answer, not the text shown.
				this.Value = DictionaryQuestions[this.AllKeys[randomIndex]];
				this.ChallengeValue = this.AllKeys[randomIndex];
			}
			else if (this.CaptchaDictionaryMode == CaptchaDictionaryMode.Off)
			{
				// Case is kept here; whether it matters is decided in Validate by
				// EnableCaseSensitivity.
				this.Value = this.RandomString(false);  // it is case sensitive
			}

			this.InputValueEditor.Value = string.Empty; // reset this every time
			
			// Added Form Submission Timeout related code.
			if (this.ProtectionMode == ProtectionMode.FormSubmissionTimeout)
			{
				// Create unique form submission guid.
				string guid = System.Guid.NewGuid().ToString();
				// Each render gets a new guid. Its session entry holds the render time in ticks,
				// and Validate measures elapsed time from it.
				this.FormSubmissionTimeoutGuid = guid;

				if (this.Page.GetType().Name != "IGPage")
				{
					((HttpSessionState)this.Page.Session)[this.FormSubmissionTimeoutGuid] = DateTime.Now.Ticks;
				}
			}
			
			base.OnPreRender (e);
		}
		
		/// <summary>
		/// Called when a callback is created.
		/// </summary>
		/// <param name="callbackObject"></param>
		protected override void CallbackCreated(CallbackObject callbackObject)
		{
		}
 
		/// <summary>
		/// Called when the control is doing a callback.
		/// </summary>
		/// <param name="callbackObject"></param>
		protected override void CallbackRender(CallbackObject callbackObject)
		{
			// ReturnList gets the client state first and the rendered contents second.
			StringBuilder sbState = new StringBuilder();
			((IClientState)this.RunBot).WriteClientState(sbState);

			callbackObject.ReturnList.Add( sbState.ToString() );

			StringWriter sw = new StringWriter();
			HtmlTextWriter w = new HtmlTextWriter(sw);

			((CaptchaRenderer)this.Renderer).RenderContents( w );
			callbackObject.ReturnList.Add( sw.ToString() );
		}

		/// <summary>
		/// Determines the background color of the control.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
		}
		
		/// <summary>
		/// Determines the border color of the control.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color BorderColor
		{
			get
			{
				return base.BorderColor;
			}
		}

		/// <summary>
		/// Determines the border style of the control.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override BorderStyle BorderStyle
		{
			get
			{
				return base.BorderStyle;
			}
		}
		
		/// <summary>
		/// Determines the width of the border.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Unit BorderWidth
		{
			get
			{
				return base.BorderWidth;
			}
		}

		/// <summary>
		/// Picks a uniform index in [0, maxValue) from a cryptographic generator. Values of 0 or 1
		/// return 0 without drawing, which also keeps the modulo below off a zero range; callers
		/// must still supply at least one item to index.
		/// </summary>
		private static int NextRandomIndex(int maxValue)
		{
			if (maxValue <= 1)
				return 0;

			byte[] buffer = new byte[4];
			uint range = (uint)maxValue;
			// Draws at or above limit are rejected so every index is equally likely. For range 10:
			// uint.MaxValue % 10 is 5, so limit is 4294967290, the six values 4294967290 to
			// 4294967295 are redrawn, and the 4294967290 accepted values split evenly, 429496729
			// per index.
			uint limit = uint.MaxValue - (uint.MaxValue % range);
			uint value;
			using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
			{
				do
				{
					rng.GetBytes(buffer);
					value = BitConverter.ToUInt32(buffer, 0);
				}
				while (value >= limit);
			}
			return (int)(value % range);
		}

		private string RandomString(bool lowerCase)
		{
			StringBuilder builder = new StringBuilder();
			char ch;
			for (int i = 0; i < this.CaptchaImageSettings.TextLength; i++)
			{
				ch = this.CaptchaImageSettings.CharacterSet[NextRandomIndex(this.CaptchaImageSettings.CharacterSet.Length)];

				// Ensures value does not have duplicated characters for access code generation.
				//  If the character set has fewer characters than the total TextLength, allow duplicates.
				if (this.CaptchaImageSettings.EnableUniqueChars &&
					this.CaptchaImageSettings.TextLength <= this.CaptchaImageSettings.CharacterSet.Length &&
					builder.ToString().IndexOf(ch) >= 0)
					i--;
				else
					builder.Append(ch);
			}

			if (lowerCase)
				return builder.ToString().ToLower();

			return builder.ToString();
		}

        // Added error message properties
		/// <summary>
		/// Gets or sets the error message that gets displayed when captcha value is not valid..
		/// </summary>
		[DefaultValue("")]
        [LocalizedDescription("LD_C_LP_ErrorMessage")]
		public string ErrorMessage
		{
			get 
			{
				string errorMessage = (string)RunBot.GetValue("igc_errormsg", string.Empty);

				// Provide some custom text in the designer that at least describes why they are not valid.
				if (this.DesignMode)
				{
					if (this.ProtectionMode == ProtectionMode.Captcha)
						return (errorMessage != string.Empty) ? errorMessage : SR.GetString("ProtectionCaptchaError");
					else if (this.ProtectionMode == ProtectionMode.FormSubmissionTimeout)
						return (errorMessage != string.Empty) ? errorMessage : SR.GetString("ProtectionTimeoutError");
					else
						return (errorMessage != string.Empty) ? errorMessage : SR.GetString("ProtectionTextBoxError");					
				}

				// Before any postback with no input, nothing is reported, so no error shows on
				// first display.
				if (!this.Page.IsPostBack && this.InputValue == string.Empty)
				{
					return string.Empty;
				}

				if (RunBot.IsCallback)
				{
					return string.Empty;
				}

				if (this.ProtectionMode == ProtectionMode.Captcha)
				{
					if (!this.IsValid)
						return (errorMessage != string.Empty) ? errorMessage : SR.GetString("ProtectionCaptchaError");
					else
						return string.Empty;					
				}
				else if (this.ProtectionMode == ProtectionMode.FormSubmissionTimeout)
				{
					if (!this.IsValid)
						return (errorMessage != string.Empty) ? errorMessage : SR.GetString("ProtectionTimeoutError");
					else
						return string.Empty;	
				}
				else
				{
					if (!this.IsValid)
						return (errorMessage != string.Empty) ? errorMessage : SR.GetString("ProtectionTextBoxError");
					else
						return string.Empty;	
				}
			}
			set
			{
				RunBot.SetValue("igc_errormsg", value);
			}
		}

		/// <summary>
		/// Gets or sets a flag that denotes whether captcha value is valid or not.
		/// </summary>
		[LocalizedDescription("LD_C_LP_IsValid")]
		[DefaultValue(false)]
		public bool IsValid
		{
			get
			{
				return (bool)RunBot.GetValue("igc_valid", false);
			}
			set
			{
				RunBot.SetValue("igc_valid", value);
			}
		}

		/// <summary>
		/// Implementation for the IValidator interface method.
		/// </summary>
		public void Validate()
		{
			// don't validate during callbacks
			if (RunBot.IsCallback)
			{
				return;
			}

			if (this.ProtectionMode == ProtectionMode.Captcha)
			{
				// A postback whose restored Value equals PreviousValue is rejected whatever the
				// input. PreviousValue comes from the session, and on an "IGPage" page it is "",
				// so the check then fails only for an empty Value.
				if (this.Value.Equals(this.PreviousValue) && this.Page.IsPostBack)
				{
					this.IsValid = false;
				}
				else
				{
					// Both sides are lowered with the invariant culture when case is ignored, so
					// the result does not depend on the server culture.
					if ((!this.CaptchaImageSettings.EnableCaseSensitivity && this.Value.ToLowerInvariant().Equals(this.InputValue.ToLowerInvariant()))
						|| (this.CaptchaImageSettings.EnableCaseSensitivity && this.Value.Equals(this.InputValue)))
					{
						this.IsValid = true;
					}
					else
					{
						this.IsValid = false;
					}
				}
			}
			else if (this.ProtectionMode == ProtectionMode.InvisibleInputField)
			{
				// The text box is hidden with both display and visibility styles, so a person
				// leaves it empty; any text in it fails validation.
				if (this.InvisibleTextBoxValue != string.Empty)
				{
					this.IsValid = false;
				}
				else this.IsValid = true;
			}
			else
			{
				// A first request has nothing submitted, so it counts as valid.
				if (!this.Page.IsPostBack)
				{
					this.IsValid = true;
					return;
				}

				int currentSeconds = this.CurrentFormSubmissionTimeoutSeconds;
				// With no guid the method returns without touching IsValid, which keeps whatever
				// value it already had.
				if (this.FormSubmissionTimeoutGuid == string.Empty)
					return;
				
				// A guid with no matching session entry means no render time was recorded for this
				// session, so the submission fails.
				if (this.Page.GetType().Name != "IGPage" && this.Page.Session[this.FormSubmissionTimeoutGuid] == null)
				{
					this.IsValid = false;
					return;
				}
				// On an "IGPage" page the render time is taken as 0, so the difference below is
				// the full current tick count.
				long formSubmissionGuidTime = (this.Page.GetType().Name != "IGPage") ? (Int64)this.Page.Session[this.FormSubmissionTimeoutGuid] : 0;
				long nowTime = DateTime.Now.Ticks;
				long difference = nowTime - formSubmissionGuidTime;
				// Ticks are 100 ns units, so 150,000,000 ticks give TotalSeconds of 15.
				TimeSpan ts = new TimeSpan(difference);
				double totalSeconds = ts.TotalSeconds;

				// Valid only when both hold. With FormSubmissionTimeoutSeconds 10, currentSeconds
				// 12 and 15 seconds elapsed since render, the result is true; with currentSeconds
				// 12 and only 8 seconds elapsed it is false.
				if (currentSeconds >= this.FormSubmissionTimeoutSeconds && currentSeconds < totalSeconds)
					this.IsValid = true;
				else this.IsValid = false;
			}
		}

		/// <summary>
		/// Registers the control as requiring control state.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			if (this.Page != null && !this.DesignMode)
			{
				// Control state keeps Value and PreviousValue across postbacks even when view
				// state is disabled.
				this.Page.RegisterRequiresControlState(this);
				// As an IValidator the captcha joins the page's validators, so Page.IsValid
				// follows its result.
				this.Page.Validators.Add(this);
			}
		}

		/// <summary>
		/// Raises the load control state event.
		/// </summary>
		/// <param name="savedState"></param>
		protected override void LoadControlState(object savedState)
		{
			// The slot order, Value then PreviousValue, must match SaveControlState. Setting
			// PreviousValue here also writes it to the session.
			if (savedState != null)			
			{
				this._controlState = (object[])savedState;
				this.Value = (string)this._controlState[0];
				this.PreviousValue = (string)this._controlState[1];
			}
		}

		/// <summary>
		/// Raises the save control state event.
		/// </summary>
		/// <returns></returns>
		protected override object SaveControlState()
		{
			this._controlState = new object[]{this.Value, this.PreviousValue};
			return this._controlState;
		}

	}

	/// <summary>
	/// CalendarFolder + "." + CalendarBehavior forms the WebResource name registered at the top of
	/// this file, "Infragistics.Web.UI.EditorControls.WebMonthCalendar.js.igCalendar.js". Changing
	/// either constant changes that resource name.
	/// </summary>
	internal class CalendarAssemblyRef
	{
		internal const string	CalendarTypeName		= "Infragistics.Web.UI.WebMonthCalendar";
		internal const string	CalendarBehavior		= "igCalendar.js";	
		internal const string	CalendarFolder			= "Infragistics.Web.UI.EditorControls.WebMonthCalendar.js";	
		internal const string	CalendarFolder_release	= "Infragistics.Web.UI.EditorControls.WebMonthCalendar.js_obf";	
	}
	/// <summary>
	/// Defines events for views related to the Web calendar.
	/// </summary>
	public class CalendarAutoPostBackFlags : ObjectBase
	{
		#region Constants
		/// <summary>
		/// These IDs are the keys under which the flags are stored; changing them changes the
		/// stored state keys.
		/// </summary>
		private const string SelectionChangedID = "A";
		private const string VisibleMonthChangedID = "B";
		#endregion Constants

		/// <summary>
		/// Initializes a new instance of this class with the specified owner.
		/// </summary>
		/// <param name="trackViewState">Flag indicates if the object should keep track of changes for state management.</param>
		public CalendarAutoPostBackFlags( bool trackViewState ) : base( trackViewState)
		{
		}

		/// <summary>
		/// Determines whether to automatically post back to the server when the selection has changed. The default value is False, which indicates that you have to manually post back to the server when the selection has changed.
		/// </summary>
		[DefaultValue(AutoPostBackFlag.Off)]
		[NotifyParentProperty(true)]
        [LocalizedDescription("LD_CalendarAutoPostBackFlags_SelectionChanged")]
		public AutoPostBackFlag SelectionChanged
		{
			get
			{
				return (AutoPostBackFlag)this.GetValue( SelectionChangedID, (int)AutoPostBackFlag.Off );
			}

			set
			{
				this.SetValue( SelectionChangedID, (int)value);
			}
		}

		/// <summary>
		/// Determines whether to automatically post back to the server when the visible month has changed. The default value is False, which indicates that you have to manually post back to the server when the visible month has changed.
		/// </summary>
		[NotifyParentProperty( true )]
		[DefaultValue(AutoPostBackFlag.Off)]
        [LocalizedDescription("LD_CalendarAutoPostBackFlags_VisibleMonthChanged")]
		public AutoPostBackFlag VisibleMonthChanged
		{
			get
			{
				return (AutoPostBackFlag)this.GetValue( VisibleMonthChangedID, (int)AutoPostBackFlag.Off );
			}

			set
			{
				this.SetValue( VisibleMonthChangedID, (int)value);
			}
		}		
		#region IStateManager interface

		/// <summary>
		/// Indicates if the object is empty.
		/// </summary>
		public override bool IsEmpty
		{
			get
			{
				// The object counts as empty only when both flags are Off, and ToString then
				// returns an empty string.
				return 
					this.SelectionChanged == AutoPostBackFlag.Off && 
					this.VisibleMonthChanged == AutoPostBackFlag.Off;
			}
		}

		/// <summary>
		/// Returns a localized string representation of this object.
		/// </summary>
		public override string ToString()
		{
			if (this.IsEmpty)
				return String.Empty;
			
            string returnString = SR.GetString("LD_HasData");

			return returnString;
		}

		#endregion IStateManager interface
	}
}
