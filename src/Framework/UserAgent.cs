using System;
using System.Linq;
using System.Web;

namespace Infragistics.Web.UI.Framework
{
	#region UserAgent
	/// <summary>
	/// Represents an instance of a browser.
	/// </summary>
	public class UserAgent
	{
		/// <summary>
		/// Null when no HTTP context existed at construction; OS checks then fall back to fixed
		/// answers (IsMac false, IsWindows true).
		/// </summary>
		private HttpRequest _request;
		private bool _userAgentDefined;
		private string _userAgent;
		/// <summary>
		/// Starts at -1 so the getter knows no version has been computed; a computed 0 is not
		/// cached and is recomputed on each read.
		/// </summary>
		private double _version = -1;

		#region Constructors
		/// <summary>
		/// Initializes a new <see cref="UserAgent"/>
		/// </summary>
		public UserAgent()
		{
			// Outside a request there is nothing to inspect, so a default "MSIE" string is kept,
			// but _userAgentDefined stays false and every string test still returns false.
			if (HttpContext.Current == null || HttpContext.Current.Request == null)
			{
				_request = null;
				_userAgent = "MSIE";   // Set default user agent 
				return;
			}

			_request = HttpContext.Current.Request;

			// A request without a User-Agent header leaves _userAgentDefined false, which every
			// string test checks before touching _userAgent.
			if (_request.UserAgent == null)
			{
				_userAgentDefined = false;
				return;
			}

			_userAgentDefined = true;
			_userAgent = _request.UserAgent;
		}
		#endregion Constructors

		#region Properties
		/// <summary>
		/// Returns the browser version.
		/// </summary>
		public double Version
		{
			get
			{
				// Only a positive result is cached; the defaults 6 and 0 below are returned
				// without being stored.
				if (_version > 0)
				{
					// Return the already calculate version
					return _version;
				}

				if (_request == null)
				{
					return 6; // Use the latest client version by default (IE 6)
				}

				if (!_userAgentDefined)
				{
					return 0; // Return version 0 as there is no user agent defined
				}

				// Return the meajor version plus minor (in hundreds) version (not correct for IE as the minor version includes the service pack as well (SP1/SP2))
				_version = _request.Browser.MajorVersion + _request.Browser.MinorVersion;

				// Falls back to the "rv:" token when the browser capabilities report a version
				// below 1, for example "rv:1.9.2)" gives 1.9.
				if (_version < 1 && !string.IsNullOrEmpty(_userAgent))
				{
					// For Gecko based browsers we use some reg expression to find the correct version from the user agent
					// Doesn't work for all cases -> e.g. Opera 9.25 there is no string to define the Gecko version
					// or for FF 3.1 there is Gecko/20080327"
					int ver = _userAgent.IndexOf("rv:");
					if (ver >= 0)
					{
						// Look for a decimal number after the pattern
						string strVer = _userAgent.Substring(ver + 3);
						ver = -1;
						// Stops one short of the end, so a number that runs to the last character
						// loses its final character.
						while (++ver < strVer.Length - 1)
						{
							if (!Char.IsDigit(strVer[ver]) && strVer[ver] != '.')
							{
								break;
							}
						}

						double ffversion = 0;
						// Requires at least two characters, so a one-digit token such as "rv:5)"
						// is not parsed and the version stays below 1.
						if (ver > 1 && double.TryParse(strVer.Substring(0, ver), out ffversion))
						{
							_version = ffversion;
						}
					}
				}

				return _version;
			}
		}
		#endregion Properties

		#region Methods

		/// <summary>
		/// Returns if the browser is a web crawler like the search engine ones.
		/// </summary>
		/// <returns>True if this is a web crawler like a seach engine.</returns>
		public bool IsWebCrawler()
		{
			if (!_userAgentDefined)
			{
				return false;
			}

			// Plain substring tests, case sensitive except "fast", so any agent containing words
			// like "Site" or "Search" also counts as a crawler.
			return _userAgent.IndexOf("almaden") >= 0
				|| _userAgent.IndexOf("Arachnoidea") >= 0
				|| _userAgent.IndexOf("CipinetBot") >= 0
				|| _userAgent.IndexOf("DoCoMo") >= 0
				|| _userAgent.IndexOf("EuripBot") >= 0
				|| _userAgent.ToLower().IndexOf("fast") >= 0
				|| _userAgent.IndexOf("Gaisbot") >= 0
				|| _userAgent.IndexOf("Gigabot") >= 0
				|| _userAgent.IndexOf("Googlebot") >= 0
				|| _userAgent.IndexOf("grub") >= 0
				|| _userAgent.IndexOf("gsa") >= 0
				|| _userAgent.IndexOf("inktomi") >= 0
				|| _userAgent.IndexOf("ichiro") >= 0
				|| _userAgent.IndexOf("infoseek") >= 0
				|| _userAgent.IndexOf("libwww") >= 0
				|| _userAgent.IndexOf("MSNBOT") >= 0
				|| _userAgent.IndexOf("Search") >= 0
				|| _userAgent.IndexOf("Scooter") >= 0
				|| _userAgent.IndexOf("Site") >= 0
				|| _userAgent.IndexOf("Snoopy") >= 0
				|| _userAgent.IndexOf("Spider") >= 0
				|| _userAgent.IndexOf("Vagabondo") >= 0;
		}

		#endregion Methods

		#region IsOpera

		/// <summary>
		/// Returns if the browser used is Opera 
		/// </summary>
		public bool IsOpera
		{
			get
			{
				if (!_userAgentDefined)
				{
					return false;
				}

				return _userAgent.IndexOf("Opera") >= 0;
			}
		}

		#endregion IsOpera

		#region IsWebKit

		/// <summary>
		/// Returns if the browser is WebKit based (ex. Chrome, Safari)
		/// </summary>
		public bool IsWebKit
		{
			get
			{
				if (!_userAgentDefined)
				{
					return false;
				}

				return _userAgent.ToLower().IndexOf("webkit") >= 0;
			}
		}

		#endregion IsWebKit

		#region IsSafari
		/// <summary>
		/// Returns if the browser used is the Safari web browser. 
		/// </summary>
		public bool IsSafari
		{
			get
			{
				if (!_userAgentDefined)
				{
					return false;
				}

				// Other WebKit agents commonly include "Safari" as well, so this is true for them
				// too.
				return _userAgent.IndexOf("Safari") >= 0;
			}
		}
		#endregion IsSafari

		#region IsIE

		/// <summary>
		/// Returns wether the Internet Explorer is being used ot not.
		/// </summary>
		public bool IsIE
		{
			get
			{
				if (!_userAgentDefined)
				{
					return false;
				}

				// Checked before the MSIE test because Opera can put "MSIE" in its string;
				// reordering would report Opera as IE.
				if (IsOpera)
				{
					// Opera could send a compatible string to work with sites that force MSIE
					return false;
				}

				if (_userAgent.IndexOf("MSIE") >= 0 || _userAgent.IndexOf("Trident") >= 0)
				{
					// IE 11 sets the Trident string
					return true;
				}

				return false;
			}
		}
		#endregion IsIE

		#region IsWinIE
		/// <summary>
		/// Returns if the user agent is an Internet Explorer browser on a Windows OS
		/// </summary>
		public bool IsWinIE
		{
			get
			{
				return this.IsIE && this.IsWindows;
			}
		}
		#endregion IsWinIE

		#region IsIE55plus
		/// <summary>
		/// Returns if the Internet Explorer version is 5.5 or above.
		/// </summary>
		public bool IsIE55plus
		{
			get
			{
				// IE checks need IsWindows; with no request IsWindows is true and Version is 6, so
				// this holds only when a user agent is also defined.
				return this.IsWinIE && this.Version >= 5.5;
			}
		}
		#endregion IsIE55plus

		#region IsIE6
		/// <summary>
		/// Returns if the Internet Explorer version is 6.
		/// </summary>
		public bool IsIE6
		{
			get
			{
				return this.IsWinIE && this.Version == 6;
			}
		}
		#endregion IsIE6

		#region IsIE7
		/// <summary>
		/// Returns if the Internet Explorer version is 7.
		/// </summary>
		public bool IsIE7
		{
			get
			{
				return this.IsWinIE && this.Version == 7;
			}
		}
		#endregion IsIE7

		#region IsIE8
		/// <summary>
		/// Returns if the Internet Explorer version is 8.
		/// </summary>
		public bool IsIE8
		{
			get
			{
				return this.IsWinIE && this.Version == 8;
			}
		}
		#endregion IsIE8

		#region IsIE9
		/// <summary>
		/// Returns if the Internet Explorer version is 9.
		/// </summary>
		public bool IsIE9
		{
			get
			{
				return this.IsWinIE && this.Version == 9;
			}
		}
		#endregion IsIE9

		#region IsIE11

		/// <summary>
		/// Returns if the Internet Explorer version is 11
		/// </summary>
		public bool IsIE11
		{
			get
			{
				// Range rather than equality because Version can include a minor part, for example
				// 11.0 or 11.5.
				return this.IsIE && this.Version >= 11 && this.Version < 12;
			}
		}

		#endregion IsIE11

		#region IsIE7Compat
		/// <summary>
		/// Returns if the Internet Explorer compatibility mode is enabled for the browser (the version string is pre-IE8 version).
		/// </summary>
		/// <remarks>
		/// It is important to note that this is not meant to check if the compatibility view is set in the browser, as this is not discoverable. This method returns true when the user agent string returns a pre-IE8 version while IE is the browser being used.
		/// This means that the request came from Internet Explorer where the compatibility mode was set (either manually by the user or programmatically on certain requests)
		/// </remarks>
		public bool IsIE7Compat
		{
			get
			{
				// Also true when Version is 0, since any value below 8 is treated as compatibility
				// mode.
				return this.IsWinIE && this.Version < 8;
			}
		}
		#endregion IsIE7Compat

		#region IsMacIE()
		/// <summary>
		/// Returns wether the browser is Internet Explorer and the OS is Mac. A very rare beast indeed.
		/// </summary>
		public bool IsMacIE
		{
			get
			{
				return this.IsIE && this.IsMac;
			}
		}
		#endregion IsMacIE

		#region IsNetscape6
		/// <summary>
		/// Returns wether the Netscape 6 is the browser being used.
		/// </summary>
		public bool IsNetscape6
		{
			get
			{
				if (!_userAgentDefined)
				{
					return false;
				}

				return _userAgent.IndexOf("Netscape6") >= 0;
			}
		}
		#endregion IsNetscape6

		#region IsMozilla
		/// <summary>
		/// Returns if Mozilla is the browser being used based of the Gecko platform (i.e. Netscape, FireFox, Mozilla). 
		/// </summary>
		public bool IsMozilla
		{
			get
			{
				if (!_userAgentDefined)
				{
					return false;
				}

				return _userAgent.IndexOf("Gecko") >= 0;
			}
		}
		#endregion IsMozilla

		#region IsMac
		/// <summary>
		/// Returns if the browser is running on a Mac OS.
		/// </summary>
		public bool IsMac
		{
			get
			{
				if (_request == null)
				{
					return false;
				}

				// First try environemnt variables
				string platform = _request.Browser.Platform.ToLower();

				// Browser capabilities take precedence; the raw user agent is searched only when
				// the platform is empty or "unknown".
				if (!string.IsNullOrEmpty(platform) && platform != "unknown")
				{
					return platform.StartsWith("mac");
				}

				// Than use the UA string analyzing
				return _userAgentDefined && _userAgent.ToLower().IndexOf("mac") >= 0;
			}
		}
		#endregion IsMac

		#region IsWindows
		/// <summary>
		/// Returns if the browser is running on a Windows OS.
		/// </summary>
		public bool IsWindows
		{
			get
			{
				if (_request == null)
				{
					// Do not assume the OS when the Userg Agent string is not loaded
					return true;
				}

				// With a request present this always comes from browser capabilities, never from
				// the user agent string.
				return _request.Browser.Win32;
			}
		}
		#endregion IsWindows
	}
	#endregion UserAgent
}
