using UnityEngine;

namespace Moments
{
	/// <summary>
	/// Carries a lower bound for a field, exposed as min.
	/// </summary>
	public sealed class MinAttribute : PropertyAttribute
	{
		public readonly float min;

		//Initializes a new instance of the MinAttribute class.
		public MinAttribute(float min)
		{
			this.min = min;
		}
	}
}
