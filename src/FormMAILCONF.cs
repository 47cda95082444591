namespace L_Note
{
    public class FormMAILCONF : System.Windows.Forms.Form
    {
        public string strParam;
    }
}
