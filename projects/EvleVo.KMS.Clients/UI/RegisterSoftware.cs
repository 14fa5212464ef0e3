/*
 * Shows the current license serial number and lets the user register by entering a registration
 * code. Each edit of the code derives a serial number from it through
 * Configuration.License.GetSerialNumber, and Register is enabled only when that matches the
 * displayed one. Clicking Register passes the code to Configuration.License.Register and closes
 * the dialog with OK if no exception is thrown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Resources;

namespace EvleVo.KMS.Clients.UI
{
    public partial class RegisterSoftware : Form
    {
        public RegisterSoftware() {
            InitializeComponent();
        }

        private void RegisterSoftware_Load(object sender, EventArgs e) {
            // 装入资源
            Icon = Resources.EvleVo;
            navigate.BackgroundImage = Resources.Navigate;
            navigate.BackgroundImageLayout = ImageLayout.Stretch;

            // 封装数据
            txtSerialNumber.Text = Configuration.License.SerialNumber;
        }

        private void btnCopyTo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            Clipboard.SetDataObject(txtSerialNumber.Text);
            MessageBox.Show("软件序列号已复制到剪贴板。", Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void btnGetRegistrationCode_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            System.Diagnostics.Process.Start("http://www.vendor.example/");
        }

        private void txtRegisterCode_TextChanged(object sender, EventArgs e) {
            // A malformed or half-typed code that makes decoding throw simply disables Register
            // instead of raising an error.
            try {
                btnRegister.Enabled = Configuration.License.GetSerialNumber(txtRegistrationCode.Text) == txtSerialNumber.Text;
            }
            catch {
                btnRegister.Enabled = false;
            }
        }

        private void btnRegister_Click(object sender, EventArgs e) {
            try {
                Configuration.License.Register(txtRegistrationCode.Text, true);
                MessageBox.Show("感谢您注册 EvleVo 客户端软件，您现在可以使用 EvleVo 客户端软件的所有功能了。", Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Setting DialogResult closes the modal dialog; on failure it stays open so the
                // user can retry.
                DialogResult = DialogResult.OK;
            }
            catch(Exception ex) {
                MessageBox.Show("实在抱歉，暂时暂时无法完成 EvleVo 客户端软件。此过程出现错误，错误信息: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
