/*
 * Base form that registers the Office skins and sets the default skin to Office 2010 Silver when
 * it is built.
 */
using DevExpress.UserSkins;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;


namespace QuateFen
{
    public class FForm : DevExpress.XtraEditors.XtraForm
    {
        public FForm()
        {
            this.InitializeComponent();
        }
        public void InitializeComponent()
        {
            OfficeSkins.Register();
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = "Office 2010 Silver";
            base.Update();
        }
    }
}
