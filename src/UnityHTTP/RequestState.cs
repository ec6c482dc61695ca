/*
 * Three request states, Waiting, Reading and Done, in that declared order.
 */
using UnityEngine;

namespace UnityHTTP
{
	public enum RequestState
	{
		Waiting,
		Reading,
		Done
	}
}
