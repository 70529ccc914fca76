// Stand-in for the NuGet package CredentialManagement, which the registry here does not serve.
// Only the members GarbeRa calls: one credential of the Windows Credential Manager.
using System;
using System.Runtime.InteropServices;

namespace CredentialManagement
{
    /// <summary>
    /// How long the Windows Credential Manager keeps a saved credential (CRED_PERSIST_*).
    /// </summary>
    public enum PersistanceType : uint
    {
        Session = 1,
        LocalComputer = 2,
        Enterprise = 3
    }

    /// <summary>
    /// One stored generic credential: its target name, user name and password.
    /// </summary>
    public class Credential
    {
        private const int CRED_TYPE_GENERIC = 1;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct NativeCredential
        {
            public int Flags;
            public int Type;
            public string TargetName;
            public string Comment;
            public System.Runtime.InteropServices.ComTypes.FILETIME LastWritten;
            public int CredentialBlobSize;
            public IntPtr CredentialBlob;
            public int Persist;
            public int AttributeCount;
            public IntPtr Attributes;
            public string TargetAlias;
            public string UserName;
        }

        [DllImport("advapi32.dll", EntryPoint = "CredWriteW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool CredWrite(ref NativeCredential credential, int flags);

        public string Target { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public PersistanceType PersistanceType { get; set; } = PersistanceType.Session;

        /// <summary>
        /// Writes the credential to the current user's Windows credential store as a generic
        /// credential, replacing one with the same target. Where the host has no Windows
        /// credential store (Mono on Linux), nothing is written and false is returned.
        /// </summary>
        public bool Save()
        {
            string password = Password ?? string.Empty;
            IntPtr blob = Marshal.StringToCoTaskMemUni(password);
            try
            {
                var native = new NativeCredential
                {
                    Type = CRED_TYPE_GENERIC,
                    TargetName = Target,
                    CredentialBlobSize = password.Length * 2,
                    CredentialBlob = blob,
                    Persist = (int)PersistanceType,
                    UserName = Username
                };
                return CredWrite(ref native, 0);
            }
            catch (DllNotFoundException)
            {
                return false;
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }
            finally
            {
                Marshal.FreeCoTaskMem(blob);
            }
        }
    }
}
