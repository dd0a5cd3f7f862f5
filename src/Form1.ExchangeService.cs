/*
 * Gives Form1 one Exchange Web Services client, shared by every instance through a static field.
 */
using System.Data.SQLite;
using System.Windows.Forms;

namespace OutlookBatchMigration
{
    public partial class Form1 : Form
    {    
        private static Microsoft.Exchange.WebServices.Data.ExchangeService exservices = new Microsoft.Exchange.WebServices.Data.ExchangeService();
    }
}
