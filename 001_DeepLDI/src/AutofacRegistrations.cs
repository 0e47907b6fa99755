/*
 * Power-of-two flags, letting several registration options combine by bitwise OR.
 */
using System;

namespace DeepL.DI
{
	[Flags]
	internal enum AutofacRegistrations
	{
		None = 0,
		AsImplementingInterfaces = 1,
		AsSelf = 2,
		SingeInstance = 4,
		InstancePerLifetimeScope = 8,
		ExternallyOwned = 16,
		AutoActivate = 32,
	}
}
