using System;
using UnityEngine;
using Xunit;

// The engine stand-in is one global state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine and fails on any exception a script threw.</summary>
public abstract class EngineTest : IDisposable
{
	protected EngineTest()
	{
		Host.Reset();
	}

	public void Dispose()
	{
		Assert.Empty(Host.exceptions);
	}
}
