// Stand-in for the DevExpress.LookAndFeel namespace.
namespace DevExpress.LookAndFeel
{
    /// <summary>The skin by name; the stand-in's controls keep the plain WinForms look whatever the skin.</summary>
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        public string SkinName { get; set; } = "DevExpress Style";

        public void SetSkinStyle(string skinName)
        {
            SkinName = skinName;
        }

        public void Assign(UserLookAndFeel source)
        {
            SkinName = source.SkinName;
        }
    }
}
