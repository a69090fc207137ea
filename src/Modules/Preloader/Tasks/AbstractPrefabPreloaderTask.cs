/*
 * Base for preloader tasks that follow one AsyncOperation. Progress reports that operation's
 * progress, or 0 before one is assigned, and Asset reads the loaded object, which requires the
 * operation to be a ResourceRequest.
 */
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
	public abstract class AbstractPrefabPreloaderTask : AbstractPreloaderTask
	{
		protected AsyncOperation resourceRequest;

		public Object Asset 
		{ 
			get	{ return (resourceRequest as ResourceRequest).asset; }
		}

		public override float Progress 
		{ 
			get 
			{
				if (resourceRequest != null)
				{
					return resourceRequest.progress;
				}
				return 0f;
			}
		}
	}
}
