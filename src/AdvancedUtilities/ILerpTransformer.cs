/*
 * Contract that maps an interpolation fraction t to another float.
 */
using UnityEngine;

namespace AdvancedUtilities
{
	namespace LerpTransformers
	{
		public interface ILerpTransformer
		{
			float Process(float t);
		}
	}
}
