/*
 * Picks the interface language from a Language value under the product's FirmwareUpdater registry
 * key and turns it into a culture and a font name for the rest of the program. Callers reach the
 * single instance through getInstance, call retrieveRegistry with the product name, then read
 * getCulture, English before that call, and getLocaleFont, null before it. The language name is
 * matched against a fixed table that supplies the culture name and font.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using Microsoft.Win32;

using System.Reflection;

namespace DeviceUpdater
{
	//
	// Sets the current culture from the language stored in the registry.
	//
	class CLocalization
	{
		private const string LANGUAGE_DEFAULT = "English";
        private const string registryName = "Language";
		
		[System.Runtime.InteropServices.DllImport("kernel32.dll")]
		public static extern System.Int16 GetSystemDefaultLangID();

        public enum enumLocale
		{
			/// <summary>
			/// DEFAULT and ENGLISH share value 1, so they are the same locale; only the five
			/// entries in LocaleArray can actually be selected.
			/// </summary>
			LOCALE_DEFAULT	= 1,
			LOCALE_ENGLISH	= 1,
            LOCALE_CHINESESIMPLIFIED = 2,
            LOCALE_CHINESETRADITIONAL = 3,
            LOCALE_FRENCH = 4,
            LOCALE_KOREAN = 5,
            LOCALE_JAPANESE = 6,
            LOCALE_GERMAN = 7,
            LOCALE_RUSSIAN = 8,
		}

		public struct structLocale
		{
			private	enumLocale	id;
			private	string	sLanguage;	
			private	string	sResource;	
			private string	sFont;
			
			public structLocale(enumLocale id, string sLanguage, string sResource, string sFont)
			{
				this.id = id;
				this.sLanguage =	sLanguage;
				this.sResource	= sResource;
				this.sFont = sFont;
			}

			public	enumLocale	Id { get { return id; } }
			public	string	Language { get { return	sLanguage; } }
			public	string	Resource { get { return	sResource; } }
			public	string	Font { get { return	sFont;	} }
		}

		// Static initialization
        static readonly IList<structLocale> LocaleArray = new System.Collections.ObjectModel.ReadOnlyCollection<structLocale>(new structLocale[]
        {
				new structLocale(enumLocale.LOCALE_DEFAULT,	LANGUAGE_DEFAULT,			"", "Arial"),
				new structLocale(enumLocale.LOCALE_CHINESESIMPLIFIED,	"ChineseSimplified",		"zh-CN", "Simhei"),
				new structLocale(enumLocale.LOCALE_FRENCH,	"French",		                        "fr-FR", "Arial"),
				new structLocale(enumLocale.LOCALE_GERMAN,	"German",		                        "de-DE", "Arial"),
				new structLocale(enumLocale.LOCALE_KOREAN, "Korean", "ko-KR", ""),
        });
 
		private string registryKey_32 = "SOFTWARE\\Ixtelin\\";
		private string registryKey_64 = "SOFTWARE\\Wow6432Node\\Ixtelin\\";

		//
		// Constructor
		private CLocalization()
		{
            resourceManager = new System.Resources.ResourceManager("DeviceUpdater.DeviceUpdater", System.Reflection.Assembly.GetExecutingAssembly());
		}

		//
		// Singleton
		static CLocalization instance = null;
		public static CLocalization getInstance()
		{
			if (instance == null)
			{
				instance = new CLocalization();
			}
			return instance;
		}

		static CultureInfo m_Culture = CultureInfo.InvariantCulture;
        System.Resources.ResourceManager resourceManager = null;
		public void retrieveRegistry(string productName)
		{
			RegistryKey prodKey = null;
			string language = null;
			// Both paths are reset on every call because the try block appends to them; without
			// this a second call would build a doubled path.
			registryKey_32 = "SOFTWARE\\Ixtelin\\";
			registryKey_64 = "SOFTWARE\\Wow6432Node\\Ixtelin\\";

			try
			{
				registryKey_32 = registryKey_32 + productName + "\\FirmwareUpdater";
				prodKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryKey_32);
				string[] valueNames = (prodKey == null) ? new string[0] : prodKey.GetValueNames();
				// The first key may be missing or exist yet hold no values, in which case the
				// WOW6432Node copy is read instead; if that key is missing too, OpenSubKey yields
				// null, the next call throws, and the catch falls back to English.
				if (valueNames.Length == 0)
				{
					if (prodKey != null)
					{
						prodKey.Close();
					}
					registryKey_64 = registryKey_64 + productName + "\\FirmwareUpdater";
					prodKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(registryKey_64);
					valueNames = prodKey.GetValueNames();
				}
				
				for (int i = 0; i < valueNames.Length; i++)
				{
					if (valueNames[i] == registryName)
					{
						language = (string)prodKey.GetValue(valueNames[i]);
						break;
					}
				}
				prodKey.Close();
			}
			catch (Exception)
			{
				if (prodKey != null)
				{
					prodKey.Close();
				}
				language = LANGUAGE_DEFAULT;
			}

			// If the key exists but has no Language value, language stays null, no table entry
			// matches, and the empty locale leaves the font null and the culture unchanged because
			// setCulture fails.
			structLocale newLocale = getLocaleInfo(language);
			m_currentLocale = newLocale;
			setCulture(newLocale.Resource);
		}

		private bool setCulture(string userCulture)
		{
            try
			{
				m_Culture = new CultureInfo(userCulture);	
			}
			catch (Exception)
			{
				return false;
			}
			return true;
		}

		public CultureInfo getCulture()
		{
			return m_Culture;
		}

		//
		// store current locale
		//
		static structLocale m_currentLocale = new structLocale();
		public string getLocaleFont()
		{
			return m_currentLocale.Font;
		}

		/// <summary>
		/// Compares the exact, case-sensitive name against every entry; an unknown name returns a
		/// default struct whose strings are null and whose Id is 0.
		/// </summary>
		private structLocale getLocaleInfo(string language)
		{
			structLocale locale = new structLocale();

			// get number of locales
            int num_locales = LocaleArray.Count();
			for (int i = 0; i < num_locales; i++)
			{
				if (language == LocaleArray[i].Language)
				{
					locale = LocaleArray[i];
				}
			}
			return locale;
		}
	}
}
