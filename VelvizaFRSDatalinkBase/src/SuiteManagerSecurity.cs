namespace Velviza.FRS.Datalink.Base
{
    using System;
    using System.IO;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using Velviza.FRS.Datalink.Base.Exceptions;

    /// <summary>
    /// Tests write access and grants the built-in Users group data rights on a directory.
    /// </summary>
    public sealed class SuiteManagerSecurity
    {
        /// <summary>
        /// Test for write access to a file or directory.
        /// </summary>
        /// <param name="path">The path to the file or directory to  test.</param>
        /// <returns>True if the user has write access, otherwise false.</returns>
        public bool DoesUserHaveWriteAccess(string path)
        {
            if (string.IsNullOrEmpty(path))
                throw new ArgumentNullException("path", "The path cannot be null or empty.");

            bool result;

            // Reading the ACL and then opening for ReadWrite surfaces denial as
            // UnauthorizedAccessException. Other IO errors, such as a file locked by another
            // process, still propagate.
            if (File.Exists(path))
            {
                // Test for file write access.
                try
                {
                    File.GetAccessControl(path);
                    using (File.Open(path, FileMode.Open, FileAccess.ReadWrite))
                    { }

                    result = true;
                }
                catch (UnauthorizedAccessException)
                {
                    result = false;
                }
            }
            else if (Directory.Exists(path))
            {
                // Test for directory write access.
                try
                {
                    // Creating and removing a throwaway subfolder with a random name proves write
                    // access without touching existing content.
                    Directory.GetAccessControl(path);
                    var testFolder = Path.Combine(path, Path.GetRandomFileName());
                    Directory.CreateDirectory(testFolder);
                    Directory.Delete(testFolder);
                    result = true;
                }
                catch (UnauthorizedAccessException)
                {
                    result = false;
                }
            }
            else
            {
                // Paths that don't exist are rejected rather than reported as not writable.
                throw new ArgumentException("The path does not point to an existing file or directory.");
            }

            return result;
        }

        /// <summary>
        /// Set permissions to give built-in users ReadData, WriteData and AppendData access 
        /// for all child objects of the directory.
        /// </summary>
        /// <param name="directory">The directory to set the permissions for.</param>
        /// <returns>True if successful, otherwise false.</returns>
        public bool SetPermissions(string directory)
        {
            if (string.IsNullOrEmpty(directory))
                throw new ArgumentNullException("directory", "The directory path cannot be null or empty.");

            if (!Directory.Exists(directory))
                throw new DirectoryNotFoundException("The directory does not exist.");

            try
            {
                // Create a directory info object.
                var dirInfo = new DirectoryInfo(directory);

                // Get a directory security object that contains the current ACL entries.
                var dirSecurity = dirInfo.GetAccessControl();

                // Create a security identifier for the built-in users group.
                var usersSid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
                // The rights cover data and attribute access plus ReadPermissions. Delete and
                // ChangePermissions are not included.
                const FileSystemRights rights = FileSystemRights.ReadData
                                                | FileSystemRights.WriteData
                                                | FileSystemRights.AppendData
                                                | FileSystemRights.ReadExtendedAttributes
                                                | FileSystemRights.WriteExtendedAttributes
                                                | FileSystemRights.ReadAttributes
                                                | FileSystemRights.WriteAttributes
                                                | FileSystemRights.ReadPermissions;
                const InheritanceFlags inheritedFlags = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;
                // With InheritOnly the rule applies only to children, not to the directory itself.
                const PropagationFlags propagationFlags = PropagationFlags.InheritOnly;
                const AccessControlType accessType = AccessControlType.Allow;

                // Create a file system access rule for the group with appropriate rights and inheritance.
                var usersFileSystemAccessRule = new FileSystemAccessRule(
                    usersSid,
                    rights,
                    inheritedFlags,
                    propagationFlags,
                    accessType);

                // Add the new FileSystemAccessRule to the security settings.
                dirSecurity.AddAccessRule(usersFileSystemAccessRule);

                // Set the newly configured security settings back to the directory.
                dirInfo.SetAccessControl(dirSecurity);
            }
            catch (UnauthorizedAccessException uae)
            {
                // Each known failure is wrapped in SuiteManagerSecurityException, so callers only
                // need to catch one type. The method never returns false.
                throw new SuiteManagerSecurityException(uae.Message, uae);
            }
            catch (IOException ioe)
            {
                throw new SuiteManagerSecurityException(ioe.Message, ioe);
            }
            catch (IdentityNotMappedException ide)
            {
                throw new SuiteManagerSecurityException(ide.Message, ide);
            }
            catch (PlatformNotSupportedException pse)
            {
                throw new SuiteManagerSecurityException(pse.Message, pse);
            }
            catch (System.Security.SecurityException se)
            {
                throw new SuiteManagerSecurityException(se.Message, se);
            }

            return true;
        }
    }
}
