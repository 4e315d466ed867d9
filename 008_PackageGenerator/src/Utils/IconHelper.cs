using System;
using System.IO;
using System.Runtime.InteropServices;

namespace PackageGenerator.Utils
{
    /// <summary>
    /// Checks icon files and puts an icon into a program's resources.
    /// </summary>
    public class IconHelper
    {
        private const int RT_ICON = 3;
        private const int RT_GROUP_ICON = 14;
        /// <summary>
        /// Id of the icon group the .NET compilers give a program's icon.
        /// </summary>
        private const int MainIconGroupId = 32512;

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr BeginUpdateResource(string pFileName, bool bDeleteExistingResources);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool UpdateResource(IntPtr hUpdate, IntPtr lpType, IntPtr lpName, ushort wLanguage, byte[] lpData, int cbData);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool EndUpdateResource(IntPtr hUpdate, bool fDiscard);

        /// <summary>
        /// True when the file starts as an .ico does: reserved 0, type 1, at least one image.
        /// </summary>
        public bool IsIconFile(string file)
        {
            byte[] header = new byte[6];
            using (FileStream stream = File.OpenRead(file))
            {
                if (stream.Read(header, 0, 6) < 6)
                {
                    return false;
                }
            }
            return BitConverter.ToUInt16(header, 0) == 0 && BitConverter.ToUInt16(header, 2) == 1 && BitConverter.ToUInt16(header, 4) > 0;
        }

        /// <summary>
        /// Replaces the program's icon with the images of the .ico. Nothing to do when no icon is
        /// given or the program is not there.
        /// </summary>
        public void ChangeIcon(string exeFile, string iconFile)
        {
            if (string.IsNullOrEmpty(iconFile) || !File.Exists(exeFile))
            {
                return;
            }
            byte[] ico = File.ReadAllBytes(iconFile);
            int count = BitConverter.ToUInt16(ico, 4);
            // The group is the .ico header with each 16-byte entry's offset replaced by a 2-byte id.
            byte[] group = new byte[6 + 14 * count];
            Array.Copy(ico, group, 6);

            IntPtr update = BeginUpdateResource(exeFile, false);
            if (update == IntPtr.Zero)
            {
                throw new IOException("Can't open the resources of " + exeFile, Marshal.GetLastWin32Error());
            }
            for (int i = 0; i < count; i++)
            {
                int entry = 6 + 16 * i;
                int size = BitConverter.ToInt32(ico, entry + 8);
                int offset = BitConverter.ToInt32(ico, entry + 12);
                byte[] image = new byte[size];
                Array.Copy(ico, offset, image, 0, size);
                UpdateResource(update, (IntPtr)RT_ICON, (IntPtr)(i + 1), 0, image, size);

                Array.Copy(ico, entry, group, 6 + 14 * i, 12);
                BitConverter.GetBytes((ushort)(i + 1)).CopyTo(group, 6 + 14 * i + 12);
            }
            UpdateResource(update, (IntPtr)RT_GROUP_ICON, (IntPtr)MainIconGroupId, 0, group, group.Length);
            if (!EndUpdateResource(update, false))
            {
                throw new IOException("Can't write the resources of " + exeFile, Marshal.GetLastWin32Error());
            }
        }
    }
}
