/// <summary>
/// A component of a pooled object: init runs on its first use, similiInit on each reuse.
/// </summary>
public interface IPoolable
{
	void init();
	void similiInit();
}
