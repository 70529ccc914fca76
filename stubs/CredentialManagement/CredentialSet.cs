// Stand-in for the NuGet package CredentialManagement, which the registry here does not serve.
// Only the members GarbeRa calls: the set of credentials the Windows Credential Manager holds for
// the current user, read with CredEnumerate from advapi32.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CredentialManagement
{
    public class CredentialSet : List<Credential>, IDisposable
    {
        private const int CRED_ENUMERATE_ALL_CREDENTIALS = 0x1;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct NativeCredential
        {
            public int Flags;
            public int Type;
            public IntPtr TargetName;
            public IntPtr Comment;
            public System.Runtime.InteropServices.ComTypes.FILETIME LastWritten;
            public int CredentialBlobSize;
            public IntPtr CredentialBlob;
            public int Persist;
            public int AttributeCount;
            public IntPtr Attributes;
            public IntPtr TargetAlias;
            public IntPtr UserName;
        }

        [DllImport("advapi32.dll", EntryPoint = "CredEnumerateW", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool CredEnumerate(string filter, int flags, out int count, out IntPtr credentials);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern void CredFree(IntPtr buffer);

        /// <summary>
        /// Reads every credential of the current user again, replacing what the set held. Where
        /// the host has no Windows credential store (Mono on Linux), the set stays empty.
        /// </summary>
        public CredentialSet Load()
        {
            Clear();
            int count;
            IntPtr buffer;
            try
            {
                if (!CredEnumerate(null, CRED_ENUMERATE_ALL_CREDENTIALS, out count, out buffer))
                {
                    return this;
                }
            }
            catch (DllNotFoundException)
            {
                return this;
            }
            catch (EntryPointNotFoundException)
            {
                return this;
            }
            try
            {
                for (int i = 0; i < count; i++)
                {
                    IntPtr item = Marshal.ReadIntPtr(buffer, i * IntPtr.Size);
                    NativeCredential native = (NativeCredential)Marshal.PtrToStructure(item, typeof(NativeCredential));
                    string password = null;
                    if (native.CredentialBlob != IntPtr.Zero && native.CredentialBlobSize > 0)
                    {
                        password = Marshal.PtrToStringUni(native.CredentialBlob, native.CredentialBlobSize / 2);
                    }
                    Add(new Credential
                    {
                        Target = Marshal.PtrToStringUni(native.TargetName),
                        Username = native.UserName == IntPtr.Zero ? null : Marshal.PtrToStringUni(native.UserName),
                        Password = password
                    });
                }
            }
            finally
            {
                CredFree(buffer);
            }
            return this;
        }

        public void Dispose()
        {
            Clear();
        }
    }
}
