namespace ZenlaLix
{
  partial class BasicGroupWithFrame
  {
    private void InitializeComponent()
    {
      this.SuspendLayout();
      this.Name = "BasicGroupWithFrame";
      this.ResumeLayout(false);
    }
  }
}
