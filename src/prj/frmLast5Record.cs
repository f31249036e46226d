/*
 * An empty form whose constructor only runs the designer setup.
 */
using System.Windows.Forms;
using BiddingApp.BLL;

namespace TenderApp.ClientForm.prj
{
public partial class frmLast5Record : Form
    {
        public frmLast5Record()
        {
            InitializeComponent();
        }

      
    }
}
