/*
 * Helpers that read and change Windows access-control lists on files and folders for the account
 * running the process. The two Add methods read the target's ACL, add an Allow FullControl rule
 * for the current user's SID and write it back, returning false instead of throwing on any
 * failure. The two check methods look for an Allow rule whose rights include FullControl, one for
 * the Everyone group and one for the current user's account name.
 */
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Collections.Generic;

namespace DVStudio.Utils
{
  public class SecurityControl
  {
    public static bool AddSecurityControl2File(string filePath)
    {

      // Stays true unless reading or writing the ACL throws; an empty or missing path returns
      // false before any ACL work.
      bool rslt = true;
      try
      {
        //创建对象
        if (string.IsNullOrEmpty(filePath)||!File.Exists(filePath))
        {
          return false;
        }
        FileInfo sfa = new FileInfo(filePath);
        FileSecurity sfc = sfa.GetAccessControl();
        //添加当前用户的访问权限规则 完全控制权限
        sfc.AddAccessRule(new FileSystemAccessRule(
          WindowsIdentity.GetCurrent().User, FileSystemRights.FullControl, AccessControlType.Allow));


        //设置访问控制
        sfa.SetAccessControl(sfc);
      }
      catch (System.Exception)
      {
        rslt = false;
      }
      return rslt;
    }
    public static bool AddSecurityControl2Folder(string dirPath)
    {
      bool rslt = true;
      try
      {
        //创建对象

        if (string.IsNullOrEmpty(dirPath) || !Directory.Exists(dirPath))
        {
          return false;
        }

        var info = new DirectoryInfo(dirPath);
        var ds = info.GetAccessControl(AccessControlSections.All);
        // Container and object inheritance make the rule apply to subfolders and files beneath the
        // folder, not just the folder itself.
        const InheritanceFlags inheritance = InheritanceFlags.ContainerInherit |
                                             InheritanceFlags.ObjectInherit;
        var fsr = new FileSystemAccessRule(
            WindowsIdentity.GetCurrent().User,
            FileSystemRights.FullControl,
            inheritance,
            PropagationFlags.None,
            AccessControlType.Allow);
        //添加当前用户的访问权限规则 完全控制权限

        bool isModified;
        // Add merges the rule with existing entries for the same SID rather than replacing them;
        // isModified is not read afterwards.
        ds.ModifyAccessRule(AccessControlModification.Add, fsr, out isModified);

        info.SetAccessControl(ds);
      }
      catch (System.Exception)
      {
        rslt = false;
      }
      return rslt;
    }

    public static bool CheckAccess(string dirPath)
    {
      if (string.IsNullOrEmpty(dirPath) || !Directory.Exists(dirPath))
      {
        return false;
      }
      var ds = Directory.GetAccessControl(dirPath);
      if (ds == null)
        return false;
      // S-1-1-0 is the well-known SID of the Everyone group; inherited rules count as well as
      // explicit ones, and only the first matching Allow rule is checked.
      var everybody = ds.GetAccessRules(true, true, typeof(SecurityIdentifier))
          .Cast<FileSystemAccessRule>()
          .FirstOrDefault(x => x.IdentityReference.Value == "S-1-1-0" && x.AccessControlType == AccessControlType.Allow);
      if (everybody == null)
        return false;
      else
        return everybody.FileSystemRights.HasFlag(FileSystemRights.FullControl);
    }

    public static bool HasOperationPermission(string folder)
    {
      string currentUserIdentity = System.IO.Path.Combine(System.Environment.UserDomainName, System.Environment.UserName);
      // There is no path check or catch here, so errors from GetAccessControl, such as a missing
      // folder, reach the caller.
      List<FileSystemAccessRule> accessRules = new List<FileSystemAccessRule>(
         from FileSystemAccessRule i in System.IO.Directory.GetAccessControl(folder).GetAccessRules(true, true, typeof(NTAccount))
         where i.IdentityReference.Value == currentUserIdentity && i.AccessControlType == AccessControlType.Allow
         select i
         );
      if (accessRules.Count > 0)
      {
        return accessRules.Any(i => i.FileSystemRights.HasFlag(FileSystemRights.FullControl));
      }
      return false;
    }
  }
}
