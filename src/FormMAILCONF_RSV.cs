namespace L_Note
{
    public class FormMAILCONF_RSV : System.Windows.Forms.Form
    {
        public string strParam;
    }
}
