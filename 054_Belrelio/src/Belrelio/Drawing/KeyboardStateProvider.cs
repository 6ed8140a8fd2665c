/*
 * Tracks the keys currently held in a set that press and release calls update, so IsPressed
 * answers from the last events seen.
 */
using Avalonia.Input;
using System;
using System.Collections.Generic;

namespace Belrelio.Drawing
{
	public class KeyboardStateProvider : IKeyboardStateProvider
	{		
		private HashSet<Key> _keys = new HashSet<Key>();		

		/// <summary>
		/// A set ignores repeated presses, so one release is enough to clear a key.
		/// </summary>
		public void OnPress(Key key)
		{
			_keys.Add(key);
		}

		public void OnRelease(Key key)
		{
			_keys.Remove(key);
		}

		public bool IsPressed(Key key)
		{
			return _keys.Contains(key);
		}
	}
}
