using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Quaberia.Core.UI;

public class NativeTreeView : TreeView
{
    [DllImport("uxtheme.dll", CharSet = CharSet.Unicode)]
    private static extern int SetWindowTheme(nint hWnd, string pszSubAppName, string pszSubIdList);

    public NativeTreeView()
    {
        this.ItemHeight = 21;
        this.FullRowSelect = true;
        this.HotTracking = true;
    }

    /// <summary>
    /// Runs each time the native window is created, so the theme is applied again whenever the
    /// handle is recreated.
    /// </summary>
    protected override void CreateHandle()
    {
        base.CreateHandle();
        try
        {
            // Needs the handle that base.CreateHandle has just made; the "explorer" name gives the
            // tree the Windows Explorer visual style.
            NativeTreeView.SetWindowTheme(this.Handle, "explorer", (string) null);
        }
        catch (DllNotFoundException)
        {
            // No uxtheme.dll outside Windows (Mono): the tree keeps the default look.
        }
        this.ShowLines = false;
    }
}
