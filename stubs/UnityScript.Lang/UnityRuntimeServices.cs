// Stand-in for UnityScript's runtime library (UnityScript.Lang), which no package registry serves.
// It holds only the members that the converted scripts call: the for-in loop over a collection.
using System.Collections;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		/// <summary>
		/// The enumerator of a for-in loop over an enumerable (a Transform lists its children).
		/// </summary>
		public static IEnumerator GetEnumerator(object collection)
		{
			return ((IEnumerable)collection).GetEnumerator();
		}

		/// <summary>
		/// Writes a loop variable back into the collection after the loop body. The loops here walk
		/// references (a Transform's children), so there is nothing to write back.
		/// </summary>
		public static void Update(IEnumerator enumerator, object newValue)
		{
		}
	}
}
