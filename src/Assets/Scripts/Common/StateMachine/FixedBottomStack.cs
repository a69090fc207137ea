/*
 * Stack that never runs empty: with nothing pushed, Pop and Peek return the fixed bottom item. Pop
 * never removes that item and Clear keeps it.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Common.StateMachine
{
	public class FixedBottomStack<T>
	{
		private readonly T bottom;
		private readonly Stack<T> stack = new Stack<T>();

		public FixedBottomStack(T bottom)
		{
			this.bottom = bottom;
		}

		public void Push(T item)
		{
			stack.Push(item);
		}

		public T Pop()
		{
			return stack.Count > 0 ? stack.Pop() : bottom;
		}

		public T Peek()
		{
			return stack.Count > 0 ? stack.Peek() : bottom;
		}

		public void Clear()
		{
			stack.Clear();
		}
	}
}
