namespace telvato.Tracing
{
	/// <summary>The engine's tracing namespace, which CDETxnEngineMrc88m imports; it holds nothing the engine calls.</summary>
	internal static class TraceLog
	{
	}
}
