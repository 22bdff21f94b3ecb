using System;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Runtime.ExceptionServices;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using System.Security.Principal;

namespace CryptographyDll {
    public class CryptographyDllWrapper : IDisposable {
        #region member variables
        private static string m_DllName = "secRMM10.dll";

		private bool m_boolDllIsLoaded = false;

        #region member variables for dynamic Cryptography DLL Load and function call
        private IntPtr m_IntPtrDllHandle = IntPtr.Zero;
		
        private IntPtr m_IntPtrAddressOfCryptographyDllEncrypt = IntPtr.Zero;
        private static string m_stringEncryptionFunctionName = "CryptographyDllEncrypt";
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr CryptographyDllEncrypt(IntPtr pWCHARData_in, int intDataLen_in);
        private CryptographyDllEncrypt m_pCryptographyDllEncrypt = null;

        private IntPtr m_IntPtrAddressOfCryptographyDllDecrypt = IntPtr.Zero;
        private static string m_stringDecryptionFunctionName = "CryptographyDllDecrypt";
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr CryptographyDllDecrypt(IntPtr pWCHARData_in, int intDataLen_in);
        private CryptographyDllDecrypt m_pCryptographyDllDecrypt = null;

        private IntPtr m_IntPtrAddressOfCryptographyDllReleaseUnManagedMemory = IntPtr.Zero;
        private static string m_stringReleaseUnManagedMemoryFunctionName = "CryptographyDllReleaseUnManagedMemory";
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr CryptographyDllReleaseUnManagedMemory(IntPtr pWCHARData_in);
        private CryptographyDllReleaseUnManagedMemory m_pCryptographyDllReleaseUnManagedMemory = null;
        #endregion
		private bool m_boolIsSCCMConsoleExtension = false;
        #endregion

		public void SetIsSCCMConsoleExtension(bool boolIsSCCMConsoleExtension_in) {
			m_boolIsSCCMConsoleExtension = boolIsSCCMConsoleExtension_in;
		}

        public string Encrypt(string stringToEncrypt_in) {
			string stringEncryptedData = null;

			if (!m_boolDllIsLoaded) {
				DynamicallyLoadDll();
			}
			if (m_boolDllIsLoaded) {
				try {
					IntPtr ptrDataToEncrypt = Marshal.StringToHGlobalUni(stringToEncrypt_in);
					IntPtr ptrEncryptedData = m_pCryptographyDllEncrypt(ptrDataToEncrypt, stringToEncrypt_in.Length);
					stringEncryptedData = Marshal.PtrToStringAnsi(ptrEncryptedData);
					System.Text.Encoding unicode = System.Text.Encoding.UTF8;

					byte[] bytArrUtf8Coded = unicode.GetBytes(stringEncryptedData);

					Marshal.FreeHGlobal(ptrDataToEncrypt);
					m_pCryptographyDllReleaseUnManagedMemory(ptrEncryptedData);
				}
				catch (Exception) {
				}
			}
			return stringEncryptedData;
        }

		public string Decrypt(string stringToDecrypt_in) {
			string stringDecryptedData = null;

			if (!m_boolDllIsLoaded) {
				DynamicallyLoadDll();
			}
			if (m_boolDllIsLoaded) {
				try {
					IntPtr ptrDataToDecrypt = Marshal.StringToHGlobalUni(stringToDecrypt_in);
					IntPtr ptrDecryptedData = m_pCryptographyDllDecrypt(ptrDataToDecrypt, stringToDecrypt_in.Length);
					stringDecryptedData = Marshal.PtrToStringUni(ptrDecryptedData);

					Marshal.FreeHGlobal(ptrDataToDecrypt);
					m_pCryptographyDllReleaseUnManagedMemory(ptrDecryptedData);
				}
				catch (Exception exception_in) {
					string stringTmp = exception_in.Message;
				}
			}
			return stringDecryptedData;
		}

		private string GetDllFullPath() {
			string stringDllDir = null;

			try {
				if (!m_boolIsSCCMConsoleExtension) {
					//SCCMConsoleExtension Execution Path
					try {
						string stringKeyHKEY_LOCAL_MACHINE = "SOFTWARE\\Microsoft\\MMC\\SnapIns\\FX:{4bbd4ebc-d808-4efc-b0a6-83c62e4ac931}";
						string stringValueName = "ApplicationBase";

						stringDllDir = (String)RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, "").OpenSubKey(stringKeyHKEY_LOCAL_MACHINE).GetValue(stringValueName);
					}
					catch (Exception exception_in) {
						string stringTmp = exception_in.Message;
					}
				} 
				if (stringDllDir == null) {
					//SCCM Client DLL Execution path
					stringDllDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
				}
			}
			catch (Exception exception_in) {
				MessageBox.Show("ManagedCryptographyDllWrapper, GetDllFullPath\n" + exception_in.Message);
			}

			return stringDllDir;
		}

        #region Functions to dynamically load a dll and to call a function in that dll
        private bool DynamicallyLoadDll() {

			if (m_IntPtrDllHandle == IntPtr.Zero) {
				try {
					string stringDllFullPath = GetDllFullPath();
					if (!stringDllFullPath.EndsWith(@"\")) {
						stringDllFullPath += @"\";
					}
					stringDllFullPath += m_DllName;

					// Loaded by full path only (the installation folder, then the system folder), so
					// that a library of the same name in the current folder or on the PATH is not used.
					if (m_IntPtrDllHandle == IntPtr.Zero) {
						m_IntPtrDllHandle = DynamicDllLoad.LoadLibrary(stringDllFullPath);
					}
					if (m_IntPtrDllHandle == IntPtr.Zero) {
						m_IntPtrDllHandle = DynamicDllLoad.LoadLibrary(Path.Combine(Environment.SystemDirectory, m_DllName));
					}
					if ((m_IntPtrDllHandle == IntPtr.Zero) && (AppDomain.CurrentDomain.FriendlyName == "secRMMExcelWorkbook.xlsx")) {
						string stringExecutingAssemblyDirectoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
#if !M_AMD64
						string stringDllFilename = "secRMM10x86.dll";
#else
						string stringDllFilename = "secRMM10x64.dll";
#endif
						string stringPathOfExcelWorkbookDll = Path.Combine(stringExecutingAssemblyDirectoryName, stringDllFilename);
						if (File.Exists(stringPathOfExcelWorkbookDll)) {
							m_IntPtrDllHandle = DynamicDllLoad.LoadLibrary(stringPathOfExcelWorkbookDll);
						}
					}

					if (m_IntPtrDllHandle != IntPtr.Zero) {
						#region Define Approriate Function Delegates to GET their Function Pointers

						// Encryption Function

						m_IntPtrAddressOfCryptographyDllEncrypt = DynamicDllLoad.GetProcAddress(m_IntPtrDllHandle, m_stringEncryptionFunctionName);
						m_pCryptographyDllEncrypt = (CryptographyDllEncrypt)Marshal.GetDelegateForFunctionPointer(m_IntPtrAddressOfCryptographyDllEncrypt, typeof(CryptographyDllEncrypt));

						// Decryption Function

						m_IntPtrAddressOfCryptographyDllDecrypt = DynamicDllLoad.GetProcAddress(m_IntPtrDllHandle, m_stringDecryptionFunctionName);
						m_pCryptographyDllDecrypt = (CryptographyDllDecrypt)Marshal.GetDelegateForFunctionPointer(m_IntPtrAddressOfCryptographyDllDecrypt, typeof(CryptographyDllDecrypt));

						m_IntPtrAddressOfCryptographyDllReleaseUnManagedMemory = DynamicDllLoad.GetProcAddress(m_IntPtrDllHandle, m_stringReleaseUnManagedMemoryFunctionName);
						m_pCryptographyDllReleaseUnManagedMemory = (CryptographyDllReleaseUnManagedMemory)Marshal.GetDelegateForFunctionPointer(m_IntPtrAddressOfCryptographyDllReleaseUnManagedMemory, typeof(CryptographyDllReleaseUnManagedMemory));
						#endregion
						m_boolDllIsLoaded = true;
					}
					else {
						MessageBox.Show("DynamicallyLoadDll: Could not load dll " + stringDllFullPath);
					}
				}
				catch (Exception) {
				}
			}
			return m_boolDllIsLoaded;
        }
        #endregion

        #region IDisposable Members
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~CryptographyDllWrapper() {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing) {
            if (m_IntPtrDllHandle != IntPtr.Zero) {
                DynamicDllLoad.FreeLibrary(m_IntPtrDllHandle);
            }
        }

        #endregion
    }
}
