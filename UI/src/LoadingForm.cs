/*
 * A fixed-size wait prompt with auto-sizing off and a loading caption.
 */
namespace UI
{
	/// <summary>
	/// 加载等待窗口：固定大小的提示窗口
	/// </summary>
	public class LoadingForm : ToastForm
	{
		public LoadingForm()
		{
			this.AutoSize = false;
			SetCaption("正在加载，请稍候…");
		}
	}
}
