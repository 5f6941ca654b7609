using System;
using System.Diagnostics;
using System.IO.Compression;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Web;
using System.Web.SessionState;

namespace Infragistics.Web.UI.Framework
{
	/// <summary>
	/// AutoCompressionModule used to compress responses for AJAX requests.
	/// </summary>
	[AspNetHostingPermission(SecurityAction.LinkDemand, Level = AspNetHostingPermissionLevel.Minimal)]
	public sealed class Compression : IHttpModule
	{
		#region Fields

		/// <summary>
		/// A string constant of "application/x-www-form-urlencoded".
		/// This content type is used by Microsoft AJAX requests.
		/// </summary>
		private const string CONTENT_TYPE_FORM_URL_ENCODED = "application/x-www-form-urlencoded";

		/// <summary>
		/// A string constant of "application/json".
		/// </summary>
		private const string CONTENT_TYPE_JSON = "application/json";

		/// <summary>
		/// A string constant of "Accept-Encoding".
		/// </summary>
		private const string ACCEPT_ENCODING = "Accept-Encoding";

		/// <summary>
		/// A string constant of "Content-Encoding".
		/// </summary>
		private const string CONTENT_ENCODING = "Content-Encoding";

		/// <summary>
		/// A string constant of "gzip".
		/// </summary>
		private const string COMPRESSION_GZIP = "gzip";

		/// <summary>
		/// A string constant of "deflate".
		/// </summary>
		private const string COMPRESSION_DEFLATE = "deflate";

		/// <summary>
		/// A string constant of "X-AJAX".
		/// </summary>
		private const string AJAX_HEADER = "X-AJAX";

		/// <summary>
		/// A string constant of "IE".
		/// </summary>
		private const string BROWSER_IE = "IE";

		/// <summary>
		/// Number constant.
		/// </summary>
		private const int IE_VER_6 = 6;

		/// <summary>
		/// Module Name
		/// </summary>
		private const string MODULE_NAME = "IG Compression Http Module";

		#endregion

		#region IHttpModule Members

		/// <summary>
		/// IHttpModule interface implementation.
		/// </summary>
		public void Dispose()
		{ 
		}

		/// <summary>
		/// IHttpModule interface implementation.
		/// </summary>
		/// <param name="context">
		/// Initialize the module by subscribing to events that you want
		/// to participate in ASP.NET page execution.
		/// </param>
		public void Init(HttpApplication context)
		{ 
			// The same handler is attached to three pipeline events so compression gets another
			// chance at a later stage if an earlier one skipped it; the IsCompressed flag in
			// HttpContext.Items stops the filter from being wrapped twice.
			context.AcquireRequestState += AppEventHandler;
			context.PostAcquireRequestState += AppEventHandler;
			context.PreRequestHandlerExecute += AppEventHandler;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Gets / Sets the value indicating that the response is already compressed within the current request.
		/// </summary>
		private bool IsCompressed {
			get {
				// The flag lives in the per-request Items bag because one module instance serves
				// many requests; a missing entry reads as not yet compressed.
				Object obj = HttpContext.Current.Items["IsCompressed"];
				return obj != null && (bool)obj;
			}
			set { HttpContext.Current.Items["IsCompressed"] = value; }
		}

		/// <summary>
		/// Determines if the current request is type of AJAX request.
		/// </summary>
		/// <returns>Returns if the current request is type of AJAX request.</returns>
		private bool IsAjax()
		{ 
			// Only the header's presence counts; its value is never read.
			return HttpContext.Current.Request.Headers[AJAX_HEADER] != null;
		}

		/// <summary>
		/// Determines if the response should not be compressed.
		/// If the conditions are met the response will be compressed.
		/// </summary>
		/// <param name="app">The current HttpApplication context.</param>
		private void CompressResponse(HttpApplication app)
		{

			if (app == null)
			{
				Trace.WriteLine(string.Format("[{0}] HttpApplication is null. The response is not compressed.", MODULE_NAME));
				return;
			}

			// Responses for a request that has already failed are left alone, so error output is
			// not compressed.
			if (app.Server.GetLastError() != null)
			{
				app.Context.Trace.Write(string.Format("[{0}] Server.GetLastError() is {1}", MODULE_NAME, app.Server.GetLastError().ToString()));
				return;
			}

			HttpRequest request = app.Request;
			HttpResponse response = app.Response;

			if (HasDataForCompression(request))
			{
				string acceptEncoding = request.Headers[ACCEPT_ENCODING];

				if (!string.IsNullOrEmpty(acceptEncoding))
				{
					// Continue to compress the response if an accepted compression method is provided by the client.
					string compression = string.Empty;

					// Deflate is checked first, so a client sending "gzip, deflate" receives
					// deflate; matching is a plain substring test on the header.
					if (acceptEncoding.Contains(COMPRESSION_DEFLATE) && response.Filter.CanWrite)
					{
						response.Filter = new DeflateStream(response.Filter, CompressionMode.Compress);
						compression = COMPRESSION_DEFLATE;
					}
					else if (acceptEncoding.Contains(COMPRESSION_GZIP) && response.Filter.CanWrite)
					{
						response.Filter = new GZipStream(response.Filter, CompressionMode.Compress);
						compression = COMPRESSION_GZIP;
					}

					// Whenever a filter is installed the Content-Encoding header is written and the
					// flag is set, so a later event does not wrap the filter again.
					if (!string.IsNullOrEmpty(compression))
					{
						response.AddHeader(CONTENT_ENCODING, compression);
						app.Context.Trace.Write(string.Format("[{0}] Compression used: {1}", MODULE_NAME, compression));
						this.IsCompressed = true;
					}
					else if (string.IsNullOrEmpty(compression))
					{
						app.Context.Trace.Warn(string.Format("[{0}] Unsupported compression used.", MODULE_NAME));
					}
				}
			}
		}

		/// <summary>
		/// Checks if the request contains data that should not be compressed.
		/// </summary>
		/// <param name="request">The request for the response being compressed.</param>
		/// <returns>Returns true if the request contains data that should not be compressed.</returns>
		private bool HasDataForCompression(HttpRequest request)
		{
			// The checks run in order and stop at the first false one; ContentType is read last,
			// after the cheaper tests.
			return !this.IsCompressed &&					// Is the response compressed already?
				this.IsBrowserCompressionSupported(request.Browser) &&	// Does the browser support compression?
				this.IsAjax() &&				// Is it an AJAX request?
				(request.ContentType.StartsWith(CONTENT_TYPE_FORM_URL_ENCODED) || request.ContentType.StartsWith(CONTENT_TYPE_JSON));		// Is it a valid AJAX content type?
		}

		/// <summary>
		/// Checks for browser compression support.
		/// </summary>
		/// <param name="browser">The browser capabilities.</param>
		/// <returns>Returns true if the current browser does support compression.</returns>
		private bool IsBrowserCompressionSupported(HttpBrowserCapabilities browser)
		{
			// Compression is turned down only for IE 6 and older; every other browser, and IE 7 or
			// later, passes. For example, IE with MajorVersion 6 gives false.
			return browser.IsBrowser(BROWSER_IE) && browser.MajorVersion > IE_VER_6 || !browser.IsBrowser(BROWSER_IE);
		}

		#endregion

		#region HttpApplication events

		private void AppEventHandler(object sender, EventArgs args)
		{ 
			CompressResponse(sender as HttpApplication);
		}

		#endregion
	}
}
