using System.Windows.Forms;
using CPS_NoneDisplay.Data;

namespace CPS_NoneDisplay
{
    /// <summary>
    /// 系统设置窗口: shows the radio's system settings for editing.
    /// </summary>
    public partial class FormSystemInfo : Form
    {
        /// <summary>
        /// 系统设置数据, shared by every window that needs it (WriFreq1 reads OptPwd).
        /// </summary>
        public static DataSystemInfo systemInfoDat = new DataSystemInfo();

        public FormSystemInfo()
        {
            InitializeComponent();
            propertyGridSystemInfo.SelectedObject = systemInfoDat;
        }
    }
}
