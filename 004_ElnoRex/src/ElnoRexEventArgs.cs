namespace ElnoRex
{
	public delegate void TransceiveEventHandler(object sender, TransceiveEventArgs e);
	




}
