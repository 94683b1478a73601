using UnityEngine;

public class LoadingScreen : MonoBehaviour
{	
	public UIProgressBar progressBar;
	private int curProgress = 0;
	
	/// <summary>
	/// Устанавливает прогресс.
	/// </summary>
	/// <param name='percent'>
	/// от 0% до 100%
	/// </param>
	public void SetProgress(int percent)
	{		
		curProgress = percent;
		
		float fraction = (float) percent/100;
		
		progressBar.Value = fraction;
	}
	
	/// <returns>
	/// The progress.
	/// от 0% до 100%
	/// </returns>
	public int GetProgress()
	{
		return curProgress;
	}
	
	/// <summary>
	/// Increments.
	/// инкрементирует прогресс
	/// </summary>
	public void Increment()
	{		
		SetProgress(GetProgress() + 1);
	}
}
