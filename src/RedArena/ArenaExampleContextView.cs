/*
 * Creates the arena example's StrangeIoC context, passing this view, when Unity calls Awake.
 */
using UnityEngine;
using strange.extensions.context.impl;

namespace RedArena
{
	public class ArenaExampleContextView : ContextView
	{
		void Awake()
		{
			context = new ArenaExampleContext(this);
		}
	}
}
