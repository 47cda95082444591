namespace L_Note
{
    public class Form_shareHolder : System.Windows.Forms.Form
    {
        
    }
}
