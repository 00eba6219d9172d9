/*
 * Contract for fade components that expose a float Range that can be read and written.
 */
using UnityEngine;


public interface IFade 
{
		float Range { get; set; }
}
