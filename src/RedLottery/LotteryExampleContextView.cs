using UnityEngine;
using strange.extensions.context.impl;

namespace RedLottery
{
	public class LotteryExampleContextView : ContextView
	{
		/// <summary>
		/// Awake runs before any Start, so the context exists early.
		/// </summary>
		void Awake()
		{
			//Kicks off the creation of the app.
			context = new LotteryExampleContext(this);
		}
	}
}
