/*
 * Holds a value and raises ValueChanged, then ParametrizedValueChanged, when it is set. Value
 * skips values equal to the current one by the default comparer, so those notify nobody.
 * ForcedValue always stores and notifies, even with no change. The type converts implicitly to the
 * wrapped value.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Common.Helpers
{
	public class NotifiableValue<T>
	{
		private T value;

		public event Action ValueChanged;
		public event Action<NotifiableValue<T>> ParametrizedValueChanged;

		public NotifiableValue() { }

		public NotifiableValue(T value)
		{
			this.value = value;
		}

		public T Value
		{
			get { return value; }
			set
			{
				if (EqualityComparer<T>.Default.Equals(this.value, value)) return;
				ForcedValue = value;
			}
		}

		public T ForcedValue
		{
			set
			{
				this.value = value;
				if (ValueChanged != null) ValueChanged();
				if (ParametrizedValueChanged != null) ParametrizedValueChanged(this);
			}
		}

		public static implicit operator T(NotifiableValue<T> notifiable)
		{
			return notifiable.value;
		}

		public override string ToString()
		{
			return value == null ? string.Empty : value.ToString();
		}
	}
}
