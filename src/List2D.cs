using System.Collections.Generic;

// Unbounded 2D grid; a cell is created on first access, negative indices included.
public class List2D<T> where T : new() {

	private Dictionary<long, T> cells = new Dictionary<long, T>();

	public List2D() {
	}

	public T GetInstance(int x, int z) {
		// x in the high 32 bits, z in the low 32 bits.
		long key = ((long)x << 32) | (uint)z;
		T cell;
		if(!cells.TryGetValue(key, out cell)) {
			cell = new T();
			cells[key] = cell;
		}
		return cell;
	}
}
