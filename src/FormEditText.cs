namespace L_Note
{
    public class FormEditText : System.Windows.Forms.Form
    {
        public string strParam; public string strParam1;
    }
}
