namespace L_Note
{
    public class Form_tag : System.Windows.Forms.Form
    {
        
    }
}
