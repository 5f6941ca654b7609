using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Security;


namespace Infragistics.Web.UI.EditorControls
{
	#region WebCaptchaHandler

	/// <summary>
	/// This custom HttpHandler will serve the images from the selected images folder defined in WebCaptcha.ImagesPath; 
	/// or the standard generated extra security image defined by WebCaptcha.ProtectionMode; 
	/// or the audio file defined in WebCaptcha.SoundsPath
	/// </summary>
	public class CaptchaImageHandler : IHttpHandler, IRequiresSessionState
	{
		#region Public Constructor

		/// <summary>
		/// Default constructor 
		/// </summary>
		public CaptchaImageHandler()
		{
		}

		#endregion Public Constructor

		#region Public IHttpHandler members implementation

		/// <summary>
		/// Implements the ProcessRequest method of the <see cref="T:System.Web.IHttpHandler"/> interface and is called when the application receives an HTTP request corresponding to this <see cref="T:CaptchaImageHandler"/>
		/// </summary>
		/// <param name="context">The <see cref="T:System.Web.HttpContext"/> object for this HTTP request.</param>
		public void ProcessRequest(HttpContext context)
		{
			// Reusable and shared, so only per-request state may be kept in locals.
			HttpApplication application = context.ApplicationInstance;
            // this guid is used to recover a specific CaptchaImageSettings object out of the session object
            string guid = application.Request.QueryString["guid"];
            // A missing guid or an expired session entry ends with an empty 200 response instead
            // of an error.
            if ((guid == string.Empty) 
				|| (guid == null) 
				|| (HttpContext.Current.Session[guid] == null))
			{
				// CompleteRequest skips later pipeline events; the return stops the rest of this
				// method.
				application.Response.StatusCode = 200;
				application.CompleteRequest();
				return;
			}
			//Retrieve from the session the Settings for the image
			CaptchaImageSettings settings = (CaptchaImageSettings)HttpContext.Current.Session[guid];

			// Expects this session key to be set; a missing value throws here.
			if (context.Session["CaptchaDictionaryMode"].ToString() == CaptchaDictionaryMode.Words.ToString())
			{
				// In word mode the length follows the chosen word so the per-character slots fit
				// it.
				settings.TextLength = settings.Text.Length;
			}

			// Any "audio" value, even an empty one, switches to the sound response.
			if (context.Request.Params["audio"] == null)
			{
				// if the source for the captcha image is the standard generator use it
				if (((string)context.Session["CaptchaImagesPath"]).Equals(""))
				{
					CaptchaImage img = new CaptchaImage(settings);
					context.Response.ContentType = "image/png";
					// The PNG encoder needs a seekable stream, which the response stream is not.
					using (MemoryStream png = new MemoryStream())
					{
						img.Image.Save(png, ImageFormat.Png);
						png.WriteTo(context.Response.OutputStream);
					}
				}
				else // The source of the image is an external folder with a set of images 
				{
					// check if the path exists !
					if (Directory.Exists(HttpContext.Current.Server.MapPath((string)context.Session["CaptchaImagesPath"])))
					{
						// The settings text is the file name, so each code needs a file named
						// after it in the folder.
						string fileToServe = HttpContext.Current.Server.MapPath((string)context.Session["CaptchaImagesPath"])
							+ Path.DirectorySeparatorChar
							+ settings.Text
							+ (string)context.Session["CaptchaImagesPathExtension"];

						Image img = null;
                        try
                        {
                            // Any failure, such as a missing file or bad image, is swallowed and
                            // sends an empty body. Extensions other than jpg, jpeg, bmp and png
                            // also send nothing.
                            img = Image.FromFile(fileToServe);
                            string currentExt =
                            (string)context.Session["CaptchaImagesPathExtension"];

                            if (currentExt.ToLowerInvariant().Equals(".jpg") ||
                                currentExt.ToLowerInvariant().Equals(".jpeg"))
                                img.Save(context.Response.OutputStream, ImageFormat.Jpeg);
                            else if (currentExt.ToLowerInvariant().Equals(".bmp"))
                                img.Save(context.Response.OutputStream, ImageFormat.Bmp);
                            else if (currentExt.ToLowerInvariant().Equals(".png"))
                                img.Save(context.Response.OutputStream, ImageFormat.Png);
                        }
                        catch (Exception)
                        {
                            //ignored
                        }
                        finally
                        {
                            if (img != null)
                                img.Dispose();
                        }
					}
				}
			}
			else
			{
				// Generate Accessibility Friendly Audio version of the CAPTCHA Value
				char[] charList = settings.Text.ToLowerInvariant().ToCharArray();
				// Characters without a clip are left out, so the audio may be shorter than the
				// code.
				IList<byte[]> audioFiles = new System.Collections.Generic.List<byte[]>();

				// For each character populate list with filepaths of the wav file
				if (((string)context.Session["CaptchaSoundsPath"]).Equals(""))
				{
					for (int counter = 0; counter < charList.Length; counter++)
					{
						if (char.IsDigit(charList[counter]) || char.IsLetter(charList[counter]))
						{
							// use the audio from the exe resources
							Assembly currentAssembly = System.Reflection.Assembly.GetExecutingAssembly();
							// Resource names are lowercased characters; a letter or digit with no
							// embedded clip gives a null stream and throws.
							System.IO.Stream audioInputStream = currentAssembly.GetManifestResourceStream("Infragistics.Web.UI.EditorControls.WebCaptcha.sounds." + charList[counter] + @".wav");
							// Reads in one call, assuming the whole stream comes back at once.
							byte[] audioBytes = new byte[audioInputStream.Length];
							audioInputStream.Read(audioBytes, 0, (int)audioInputStream.Length);
							audioFiles.Add(audioBytes);
							audioInputStream.Close();
						}
					}
				}
				else
				{
					// A folder clip missing for a character is skipped silently, unlike the
					// embedded clips.
					string soundsPath = (string)context.Session["CaptchaSoundsPath"];
					string fileToAdd = "";
					for (int counter = 0; counter < charList.Length; counter++)
					{
						if (char.IsDigit(charList[counter]) || char.IsLetter(charList[counter]))
						{
							fileToAdd = soundsPath + Path.DirectorySeparatorChar + charList[counter] + ".wav";
							if (File.Exists(HttpContext.Current.Server.MapPath(fileToAdd)))
								audioFiles.Add(File.ReadAllBytes(HttpContext.Current.Server.MapPath(fileToAdd)));
						}
					}
				}

				// Initialize a new CaptchaAudioManager object
				CaptchaAudioManager manager = new CaptchaAudioManager();

				// Use the CaptchaAudio manager class to generate a byte array of merged files and add it to responce stream
				byte[] audioArray = manager.MergeFiles(audioFiles);
				// The body is written before the headers are set; this works only while the
				// response is buffered.
				context.Response.OutputStream.Write(audioArray, 0, audioArray.Length);
				context.Response.AddHeader("content-disposition", "attachment; filename=" + SR.GetString("CaptchaAudioFilename") + ".wav");
				context.Response.ContentType = "audio/wav";
			}
		}

		/// <summary>
		/// Gets a value indicating whether another request can use the IHttpHandler instance.
		/// </summary>
		/// <value></value>
		/// <returns>true if the IHttpHandler instance is reusable; otherwise, false.
		/// </returns>
		public bool IsReusable
		{
			get
			{
				// One instance serves concurrent requests, so it must keep no request fields.
				return true;
			}
		}  
		#endregion 0Public IHttpHandler members implementation
	}  
	#endregion WebCaptchaHandler
}
