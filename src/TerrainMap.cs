/*
 * Records, per integer grid cell (x, z), whether a terrain page currently occupies that sector.
 * Reads and writes both go through GetTerrainChunk, which fetches the cell's TerrainChunk from a
 * List2D. GetTerrainPos only packs a cell into a Vector3i with y set to 0.
 */
using UnityEngine;

public class TerrainMap {

    private List2D<TerrainChunk> terrains = new List2D<TerrainChunk>();


    public TerrainMap(){
    }
	
    //------------------------------------//
    // CHECKERS
    //------------------------------------//
    public bool IsInPosition(int x, int z){
        return GetTerrainChunk(x,z).isInPosition;
    }

    //------------------------------------//
    // SETTERS
    //------------------------------------//    
    public void SetIsInPosition(int x, int z, bool state){
        GetTerrainChunk(x,z).isInPosition = state;
    }
	
	public Vector3i GetTerrainPos(int tx, int tz){
		return new Vector3i(tx,0,tz);
	}

    // Chunk Stuff
    public TerrainChunk GetTerrainChunk(int x, int z)
    {
        return terrains.GetInstance(x, z);
    }
	
	public class TerrainChunk {
		public bool isInPosition;
		
		public TerrainChunk(){
		}
		
	}

    
}
