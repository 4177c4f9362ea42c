/*
 * Declares an enum of five values, numbered zero to four in order.
 */
using UnityEngine;

namespace MoreMountains.Tools
{
	public enum PoolingMethods
	{ 
		/// <summary>
		/// Value zero, so an unassigned field of this enum holds it.
		/// </summary>
		GroundSwtich, 
		OriginalOrder,
		OriginalOrderSequential,
		RandomBetweenObjects,
		RandomPoolSizeBased
	}

}
