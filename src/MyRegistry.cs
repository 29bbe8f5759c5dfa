/*
 * Keeps registry key paths and value names in static properties that callers can change, and reads
 * and writes string values under HKEY_LOCAL_MACHINE. S_GetRegistry reads a value and shows a
 * message box when it is missing. S_SetRegistry writes a value, creating the key if needed.
 * S_GetWorkPathRegistry reads a work path and, when it is absent, builds one from the home value,
 * stores it and returns it. Both read methods can append the current Windows user name. All state
 * is static, so a setter changes the value for every later caller in the process.
 */
using System;
using System.Security.Principal;
using System.Windows.Forms ;
using Microsoft.Win32;

namespace UtilLibrary 
{
    public class MyRegistry
	{
		/// <summary>
		/// Value name that S_GetWorkPathRegistry reads under the same key to build a default work
		/// path.
		/// </summary>
		private static string 			m_strHomeKey 			= "HOME_DIR" ;
		private static string 			m_strWorkKey 			= "WORK_DIR" ;	
		private static string 			m_strInstallOpt			= "INSTALL_OPTION";

		private static string 			m_strArcVersionKey 		= "RealVersion" ;
		private static string 			m_strArcHomePath 		= @"SOFTWARE\ESRI\ArcGIS" ;
		
		/// <summary>
		/// Home and work paths start equal for each product, but each has its own setter and can be
		/// changed alone.
		/// </summary>
		private static string 			m_strHomePath_IGIS 		= @"SOFTWARE\SOLLETRO\INTELLEX EXTENSION" ; 
		private static string 			m_strWorkPath_IGIS 		= @"SOFTWARE\SOLLETRO\INTELLEX EXTENSION" ; 

		private static string 			m_strHomePath_IPC 		= @"SOFTWARE\SOLLETRO\INTELLEX" ; 
		private static string 			m_strWorkPath_IPC 		= @"SOFTWARE\SOLLETRO\INTELLEX" ; 

		private static string 			m_strHomePath_IR 		= @"SOFTWARE\SOLLETRO\INTELLEX REPORT" ; 
		private static string 			m_strWorkPath_IR 		= @"SOFTWARE\SOLLETRO\INTELLEX REPORT" ; 

		// INTELLEX EDITOR
		private static string 			m_strHomePath_IEDITOR 	= @"SOFTWARE\SOLLETRO\INTELLEXEditor" ; 
		private static string 			m_strWorkPath_IEDITOR 	= @"SOFTWARE\SOLLETRO\INTELLEXEditor" ; 

		public static  string InstallOpt
		{
			set { m_strInstallOpt = value; } 
			get { return m_strInstallOpt; } 
		}

		public static string HomeKey 
		{ 
			get 
			{
				return m_strHomeKey ;
			}
			set 
			{
				m_strHomeKey = value ;
			}
		}

		public static string WorkKey 
		{ 
			get 
			{
				return m_strWorkKey ;
			}
			set 
			{
				m_strWorkKey = value ;
			}
		}

		// INTELLEX Registry
		public static string HomePath_IPC 
		{ 
			get 
			{
				return m_strHomePath_IPC ;
			}
			set 
			{
				m_strHomePath_IPC = value ;
			}
		}

		public static string WorkPath_IPC 
		{ 
			get 
			{
				return m_strWorkPath_IPC ;
			}
			set 
			{
				m_strWorkPath_IPC = value ;
			}
		}
		
		public static string HomePath_IGIS 
		{ 
			get 
			{
				return m_strHomePath_IGIS ;
			}
			set 
			{
				m_strHomePath_IGIS = value ;
			}
		}

		public static string WorkPath_IGIS 
		{ 
			get 
			{
				return m_strWorkPath_IGIS ;
			}
			set 
			{
				m_strWorkPath_IGIS = value ;
			}
		}

		public static string HomePath_IR 
		{ 
			get 
			{
				return m_strHomePath_IR ;
			}
			set 
			{
				m_strHomePath_IR = value ;
			}
		}

		public static string WorkPath_IR 
		{ 
			get 
			{
				return m_strWorkPath_IR ;
			}
			set 
			{
				m_strWorkPath_IR = value ;
			}
		}

		// ArcGIS Registry
		public static string ArcHome
		{ 
			get 
			{
				return m_strArcHomePath ;
			}
			set 
			{
				m_strArcHomePath = value ;
			}
		}

		public static string ArcVersion
		{ 
			get 
			{
				return m_strArcVersionKey ;
			}
			set 
			{
				m_strArcVersionKey = value ;
			}
		}

		// INTELLEX editor
		public static string HomePath_IEDITOR 
		{ 
			get 
			{
				return m_strHomePath_IEDITOR ;
			}
			set 
			{
				m_strHomePath_IEDITOR = value ;
			}
		}

		public static string WorkPath_IEDITOR
		{ 
			get 
			{
				return m_strWorkPath_IEDITOR ;
			}
			set 
			{
				m_strWorkPath_IEDITOR = value ;
			}
		}
		
		/// <summary>
		/// Unlike S_GetRegistry, a missing value is filled in and written back rather than
		/// reported, so later calls find it.
		/// </summary>
		public static string S_GetWorkPathRegistry(string strPath, string strKey, bool bAttachUserName)
		{
			RegistryKey	reg_key = Registry.LocalMachine.OpenSubKey(strPath) ;
			object varValue = null;
			if (reg_key != null)
			{
				varValue = reg_key.GetValue(strKey);
				reg_key.Close();
			}
			string strValue = "";

			if (varValue != null)
			{
				strValue = varValue.ToString();
			}
			else
			{
				// This fixed default is written first and then overwritten below. If the home
				// value is also missing, S_GetRegistry shows its message and returns "", so the
				// stored path becomes "\SYSTEM" or "\Users".
				strValue = @"C:\EGEDIT\SYSTEM";
				S_SetRegistry(strPath, strKey, strValue);
				
				strValue = S_GetRegistry(strPath, m_strHomeKey, false);
				// Editor keys get SYSTEM under the home directory and other keys get Users; for
				// example, a home of D:\App gives D:\App\Users.
				if (strPath.Contains("INTELLEXEditor"))
				{
					strValue += @"\SYSTEM";
					S_SetRegistry(strPath, strKey, strValue);
				}
				else
				{
					strValue += @"\Users";
					S_SetRegistry(strPath, strKey, strValue);
				}
			}

			// The user name is added on every path, whether the value was found or just created,
			// and it is not stored. For example, a value of D:\App\Users and a user of
			// DOMAIN\alice gives D:\App\Users\alice.
			if (bAttachUserName == true)
			{
				string strName =	WindowsIdentity.GetCurrent().Name ;
				// With no backslash in the name, LastIndexOf gives -1 and Substring(0) keeps the
				// whole name.
				int nIndex = strName.LastIndexOf("\\");
				strName = strName.Substring(nIndex + 1);
				strValue += "\\" + strName;
			}

			return strValue ;	
		}
		
		public static void S_SetRegistry(string strPath, string strKey, string strValue)
		{
			// CreateSubKey opens the key if it exists or creates it, so the write does not depend
			// on the key being there.
			RegistryKey	reg_key = Registry.LocalMachine.CreateSubKey(strPath) ;
			reg_key.SetValue(strKey, strValue, RegistryValueKind.String);
			reg_key.Close();
		}

		public static string S_GetRegistry(string strPath, string strKey, bool bAttachUserName)
		{
			RegistryKey	reg_key = Registry.LocalMachine.OpenSubKey(strPath) ;
			object varValue = null;
			if (reg_key != null)
			{
				varValue = reg_key.GetValue(strKey);
				reg_key.Close();
			}
			string strValue = "";

			if (varValue != null)
			{
				strValue = varValue.ToString();

				// The user name is added only when the value was found; a missing value returns ""
				// with no name.
				if (bAttachUserName == true)
				{
					string strName =	WindowsIdentity.GetCurrent().Name ;
					int nIndex = strName.LastIndexOf("\\");
					strName = strName.Substring(nIndex + 1);
					strValue += "\\" + strName;
				}
			}
			else
			{
				MessageBox.Show("Missing key in registry => " + strPath + "\\" + strKey);
			}

			return strValue ;	
		}
	} ;
}
