/*
 * Checks the desktop helpers: reading the wallpaper setting, the root folder and desktop paths,
 * and adding two points.
 */
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace ixroto.Tests
{
    public class DeskTopTests
    {
        [Fact]
        public void GetCurrentWallpaperReadsTheUsersWallPaperValue()
        {
            // The test writes its own WallPaper value under the current user's Control
            // Panel\Desktop key, so the expected path is known.
            RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Control Panel\Desktop");
            key.SetValue("WallPaper", "/tmp/wall.png");
            key.Close();

            Assert.Equal("/tmp/wall.png", DeskTop.GetCurrentWallpaper());
        }

        [Fact]
        public void PathsAndPoints()
        {
            string root = DFile.GetRootFolder();
            Assert.EndsWith("\\", root);
            Assert.True(Directory.Exists(root.TrimEnd('\\')));
            Assert.EndsWith("Desktop", DeskTop.GetDesktopPath());
            Assert.Equal(new System.Drawing.Point(4, 6), DDraw.PointAdd(new System.Drawing.Point(1, 2), new System.Drawing.Point(3, 4)));
        }
    }
}
