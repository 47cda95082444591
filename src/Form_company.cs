namespace L_Note
{
    public class Form_company : System.Windows.Forms.Form
    {
        
    }
}
