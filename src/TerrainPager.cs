/*
 * Recycles a small pool of terrain objects around a moving player, so a fixed set of terrain
 * pieces keeps covering the player's sector and its nearest neighbours. Each frame the player's
 * world position is floored into a sector index and then into a 500-unit cell inside that sector,
 * a 4x4 grid at the default 2000 width. When the cell changes, its place in that grid decides
 * which neighbouring sectors must be filled, and free pages are moved there. Occupancy lives in a
 * TerrainMap keyed by sector x and z, and each page records its own sector in currentPos. Sector
 * vectors always carry y equal to -z, so whole vectors can be compared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Serializable so the page list can be filled in the inspector; each entry pairs a terrain object
/// with the sector it currently occupies.
/// </summary>
[System.Serializable]
public class TerrainPages {
	public GameObject terrain;
	/// <summary>
	/// A sector index, not a world position; it has to follow the y = -z convention of
	/// ToSectorPosition, or the != tests against curSector and the target cells will not match.
	/// </summary>
	public Vector3 currentPos;
}

/// <summary>
/// Does no per-frame work until AssignPlayer has found a player; from then on Update drives
/// UpdatePositions, which feeds UpdateLastSectors and, on a cell change, one of the Move methods.
/// </summary>
public class TerrainPager : MonoBehaviour {

    //--------------------------------------//
    // UNITY OBJECT REFERENCES
    //--------------------------------------//
    public GameObject player;

    // Prime Terrain Positions
    public Vector3 curTerrainPos = new Vector3(0, 0, 0);
    /// <summary>
    /// Player position minus the current sector's world origin; because sectors are floored, its x
    /// and z lie in [0, terrainWidth) and [0, terrainDepth).
    /// </summary>
    public Vector3 curPlayerPosOffsetFromTerrainPos;
    /// <summary>
    /// The player's sector from ToSectorPosition, whose y is always -z.
    /// </summary>
    public Vector3 curSector;
    /// <summary>
    /// Cell 1 to 16 from GetSubSector; it stays 0 until an offset with x above 0 has been seen.
    /// </summary>
    public int curSubSector = 0;
    /// <summary>
    /// Starts at -1, a value GetSubSector never returns, so the first UpdateLastSectors call always
    /// runs PerformSubSectorChange.
    /// </summary>
    public int lastSubSector = -1;

    //--------------------------------------//
    // TERRAIN MAP
    //--------------------------------------//
    private TerrainMap tMap = new TerrainMap();
    /// <summary>
    /// The pool of terrain pieces; the Move methods pick from it at random and TerrainMover updates
    /// each entry's currentPos.
    /// </summary>
    public List<TerrainPages> tPages = new List<TerrainPages>();


    //--------------------------------------//
    // BASIC CONFIGURATION
    //--------------------------------------//

    // Settings
    public int terrainWidth = 2000;
    /// <summary>
    /// terrainWidth and terrainDepth divide world x and z in ToSectorPosition and multiply them
    /// back in ToActualPositionFromSector; terrainHeight scales only the y component on the way
    /// back, and in sector units that y is -z.
    /// </summary>
    public int terrainHeight = 1000;
    public int terrainDepth = 2000;
    public int terrainSubSectorWidth = 250;
    public int terrainSubSectorHeight = 125;
    public int terrainSubSectorDepth = 250;

    // latest positions
    public Vector3 lastSector = new Vector3(3231f, 321231f, 513f);

    // updating check
    private bool isUpdatingPositions = false;

    // get player after a while
    private bool canGetPlayer = true;
    /// <summary>
    /// Set once by AssignPlayer; Update skips all work until then.
    /// </summary>
    private bool isAssigned = false;

    void Update()
    {
        if (isAssigned)
        {
            UpdatePositions();
        }

    }

    /// <summary>
    /// Polls GameManager once per frame (yield return null) until it returns a player, then stores
    /// it and opens Update; it never times out.
    /// </summary>
    IEnumerator AssignPlayer()
    {
        while(GameManager.GetPlayer() == null){
            yield return null;
        }

        player = GameManager.GetPlayer();
        isAssigned = true;
        yield break;
    }

    /// <summary>
    /// Runs the platform-specific terrain setup, starts waiting for the player, and marks sector
    /// (0, 0) as occupied so the origin counts as covered. No other page's starting sector is
    /// registered, so those sectors count as empty until a page is moved into them.
    /// </summary>
    void Awake()
    {
        ConfigureTerrainSettings();
        StartCoroutine(AssignPlayer());
        tMap.SetIsInPosition(0, 0, true);

    }

    /////////////////////////
    // CONFIGURE SETTINGS
    ////////////////////////
    private void ConfigureTerrainSettings()
    {

        // Mobile gets a coarser heightmap (pixel error 200), the base map from 50 units and no
        // terrain shadows; other platforms use pixel error 20 and a 200-unit base map distance.
        // FindObjectsOfType finds only Terrain objects active when Awake runs.
        if(Utils.GetKonPlatformBasic()
            == Utils.KONPlatformBasic.MOBILE)
        {
            foreach(Terrain t in GameObject.FindObjectsOfType(
                                     typeof(Terrain)) as Terrain[])
            {
                t.GetComponent<Terrain>().heightmapPixelError = 200f;
                t.GetComponent<Terrain>().basemapDistance = 50f;
                t.GetComponent<Terrain>().castShadows = false;
                // The fog end distance is set inside the loop, so it is left as it was if the
                // scene has no active Terrain.
                RenderSettings.fogEndDistance = Utils.GetFogDistance();
            }
        }
        else
        {
            foreach(Terrain t in GameObject.FindObjectsOfType(
                                     typeof(Terrain)) as Terrain[]){
                t.GetComponent<Terrain>().heightmapPixelError = 20f;
                t.GetComponent<Terrain>().basemapDistance = 200f;
                RenderSettings.fogEndDistance = Utils.GetFogDistance();
            }
        }
    }

    /// <summary>
    /// Runs each frame once a player is assigned. It recomputes sector, sector origin, offset and
    /// cell from the player's transform, then lets UpdateLastSectors react to changes, or tries to
    /// find a replacement player when the reference has gone null.
    /// </summary>
    void UpdatePositions()
    {
        if (player != null)
        {
            Vector3 playerSector = Vector3.zero;
            playerSector = (Vector3)ToSectorPosition(
                                player.transform.position);
            curSector = new Vector3(
                            playerSector.x,
                            playerSector.y,
                            playerSector.z);
            // Example with the defaults: a player at (2300, 50, -500) is in sector (1, 1, -1), and
            // that sector's origin is (2000, 1000, -2000).
            curTerrainPos = ToActualPositionFromSector(
                                curSector);
            // Continuing the example: the offset is (300, -950, 1500), so GetSubSector returns 13,
            // the north-west corner cell.
            curPlayerPosOffsetFromTerrainPos = ToPosSubSectorOffset();

            // offset.x is 0 only on a sector's western edge; there the previous cell is kept
            // rather than recomputed.
            if (curPlayerPosOffsetFromTerrainPos.x > 0f){
                curSubSector = GetSubSector(curPlayerPosOffsetFromTerrainPos);
            }

            // update
            UpdateLastSectors();
        }
        else
        {
            // One lookup is tried, and further lookups are then blocked for 10 seconds by
            // canGetPlayer. The ragdoll is used only when GameManager has no player, and
            // isAssigned stays true, so this branch keeps running every frame until a reference is
            // found.
            if (canGetPlayer)
            {
                canGetPlayer = false;
                if (GameManager.GetPlayer() != null)
                {
                    player = GameManager.GetPlayer();
                }
                else if (GameManager.GetRagDoll() != null)
                {
                    player = GameManager.GetRagDoll();
                }
                StartCoroutine(WaitToGetPlayerAgain());

            }

        }

    }

    /// <summary>
    /// Reopens the lookup in UpdatePositions 10 seconds after it was closed.
    /// </summary>
    IEnumerator WaitToGetPlayerAgain()
    {
        yield return new WaitForSeconds(10f);
        canGetPlayer = true;
        yield break;
    }

    /// <summary>
    /// The sector change is recorded before the cell change is handled, so by the time
    /// PerformSubSectorChange and the Move methods run, lastSector already equals curSector.
    /// </summary>
    void UpdateLastSectors()
    {
        if (!isUpdatingPositions)
        {
            // Held while both comparisons and their handlers run; any call made while it is set
            // does nothing.
            isUpdatingPositions = true;

            // Vector3 != uses Unity's approximate comparison, which is exact enough for
            // whole-number sector vectors.
            if(curSector != lastSector){
                lastSector = curSector;
                PerformSectorChange(lastSector);
            }

            if (curSubSector != lastSubSector)
            {
                lastSubSector = curSubSector;
                PerformSubSectorChange();
            }

            // update
            isUpdatingPositions = false;
        }

    }

    void PerformSectorChange(Vector3 pos)
    {
    }

    /** PERFORM SUB SECTOR CHANGE */
    void PerformSubSectorChange()
    {

        // Cells are numbered west to east and south to north, so 1-4 is the southern row and 13-16
        // the northern row. Corner cells fill the 2x2 block of sectors nearest the player, edge
        // cells fill the one sector beyond that edge, and the middle cells 6, 7, 10 and 11 move
        // nothing. Any other value, such as the initial 0, falls to default.
        switch (curSubSector)
        {

            case 1:
                MoveSouthWest();
                break;
            case 2:
                MoveSouth();
                break;
            case 3:
                MoveSouth();
                break;
            case 4:
                MoveSouthEast();
                break;

            case 5:
                MoveWest();
                break;
            case 6:
                break;
            case 7:
                break;
            case 8:
                MoveEast();
                break;

            case 9:
                MoveWest();
                break;
            case 10:
                break;
            case 11:
                break;
            case 12:
                MoveEast();
                break;

            case 13:
                MoveNorthWest();
                break;
            case 14:
                MoveNorth();
                break;
            case 15:
                MoveNorth();
                break;
            case 16:
                MoveNorthEast();
                break;
            default:
                break;
        }

        // Runs on every cell change, including the middle cells where no page moves, and only when
        // NJGMap.instance exists.
        if (NJGMap.instance != null)
        {
            NJGMap.instance.GenerateMap();
        }

    }

    /// <summary>
    /// Moves one page into sector (tx, tz) only when that cell is free in tMap and the page is not
    /// the one under the player. The target is marked occupied before the page's old cell is
    /// cleared, and currentPos is rebuilt from the truncated x and z with y = -z, so later
    /// comparisons find the page. ty is used only for the world position. Example: target (1, -1,
    /// 1) puts the terrain at (2000, -1000, 2000).
    /// </summary>
    void TerrainMover(float tx, float ty, float tz, TerrainPages tP)
    {

        int x = (int)tx;
        int z = (int)tz;
        int y = z * -1;

        // A refused move leaves both the map and the page untouched.
        if (!tMap.IsInPosition(x, z) && tP.currentPos != curSector)
        {

            // update terrainmap
            tMap.SetIsInPosition(x, z, true);

            // move terrain
            Vector3 terrainPos = ToActualPositionFromSector(new Vector3(tx, ty, tz));
            tP.terrain.transform.position = terrainPos;

            // update current position
            tMap.SetIsInPosition((int)tP.currentPos.x, (int)tP.currentPos.z, false);
            tP.currentPos = new
                Vector3(x,y,z);

        }
    }
	
	/// <summary>
	/// One sector toward +z; y drops by one along with it, so the result keeps y = -z.
	/// </summary>
	Vector3 GetNorthPosition(){
		Vector3 sector = curSector;
		sector += Vector3.forward;
		sector += Vector3.down;
		return sector;
	}
	
	/// <summary>
	/// One sector toward -z, with y raised by one to keep y = -z.
	/// </summary>
	Vector3 GetSouthPosition(){
		Vector3 sector = curSector;
		sector += Vector3.back;
		sector += Vector3.up;
		return sector;
	}
	

    /// <summary>
    /// Only x changes, so y = -z holds without touching y.
    /// </summary>
    Vector3 GetEastPosition()
    {
        Vector3 sector = curSector;
        sector += Vector3.right;
        return sector;
    }

	Vector3 GetWestPosition(){
		Vector3 sector = curSector;
		sector += Vector3.left;
		return sector;
	}
	
	/// <summary>
	/// The south step and the west step combined; y is adjusted only by the south step.
	/// </summary>
	Vector3 GetSouthWestPosition(){
		Vector3 sector = curSector;
		sector += Vector3.back;
		sector += Vector3.up;
		sector += Vector3.left;
		return sector;
	}
	
	/// <summary>
	/// The south step and the east step combined.
	/// </summary>
	Vector3 GetSouthEastPosition(){
		Vector3 sector = curSector;
		sector += Vector3.back;
		sector += Vector3.up;
		sector += Vector3.right;
		return sector;
	}
	
	/// <summary>
	/// The north step and the west step combined.
	/// </summary>
	Vector3 GetNorthWestPosition(){
		Vector3 sector = curSector;
		sector += Vector3.forward;
		sector += Vector3.down;
		sector += Vector3.left;
		return sector;
	}
	
	/// <summary>
	/// The north step and the east step combined.
	/// </summary>
	Vector3 GetNorthEastPosition(){
		Vector3 sector = curSector;
		sector += Vector3.forward;
		sector += Vector3.down;
		sector += Vector3.right;
		return sector;
	}
	

    /// <summary>
    /// Fills the sector north of the player when tMap shows it free, using a random page that is
    /// not in the player's sector, the target or lastSector. The list must hold at least one page:
    /// Random.Range(0, 0) returns 0, and indexing an empty list throws.
    /// </summary>
    void MoveNorth(){
		Vector3 northPos = GetNorthPosition ();
		if(!tMap.IsInPosition((int)northPos.x, 
								(int)northPos.z)){
			
            List<TerrainPages> terrainsYetToMove 
                = new List<TerrainPages>();
			// this must not be occupied in terrainmap anymore
		    // must not be occupied by player position
            // must not be occupied by last player position
			
			for(int i = 0; i < tPages.Count; i++){
				if(tPages[i].currentPos != curSector &&
					tPages[i].currentPos != northPos &&
					tPages[i].currentPos != lastSector){
					terrainsYetToMove.Add(tPages[i]);
				}
			}

            // Integer Random.Range excludes its upper bound, so the index runs from 0 to Count -
            // 1.
            TerrainPages terrainToMove = terrainsYetToMove[Random.Range(0, terrainsYetToMove.Count)];

            // call the mover...
            TerrainMover(northPos.x, northPos.y, 
			             northPos.z, 
			             terrainToMove);
			
		}
	}
	
	/// <summary>
	/// The same steps as MoveNorth, for the sector to the south.
	/// </summary>
	void MoveSouth(){
		Vector3 southPos = GetSouthPosition ();
		if(!tMap.IsInPosition((int)southPos.x, 
								(int)southPos.z)){
			
			List<TerrainPages> terrainsYetToMove 
                = new List<TerrainPages>();
			// this must not be occupied in terrainmap anymore
		    // must not be occupied by player position
            // must not be occupied by last player position
			
			for(int i = 0; i < tPages.Count; i++){
				if(tPages[i].currentPos != curSector &&
					tPages[i].currentPos != southPos &&
					tPages[i].currentPos != lastSector){
					terrainsYetToMove.Add(tPages[i]);
				}
			}

            TerrainPages terrainToMove = terrainsYetToMove[Random.Range(0,
                                                            terrainsYetToMove.Count)];

            // call the mover...
            TerrainMover(southPos.x, southPos.y, 
			             southPos.z, 
			             terrainToMove);
			
		}	
	}

    /// <summary>
    /// The same steps as MoveNorth, for the sector to the east.
    /// </summary>
    void MoveEast()
    {
        Vector3 eastPos = GetEastPosition();
        if (!tMap.IsInPosition((int)eastPos.x,
                                (int)eastPos.z))
        {

            List<TerrainPages> terrainsYetToMove = new List<TerrainPages>();
            // this must not be occupied in terrainmap anymore
            // must not be occupied by player position
            // must not be occupied by last player position

            for (int i = 0; i < tPages.Count; i++)
            {
                if (tPages[i].currentPos != curSector &&
                    tPages[i].currentPos != eastPos &&
                    tPages[i].currentPos != lastSector)
                {
                    terrainsYetToMove.Add(tPages[i]);
                }
            }

            TerrainPages terrainToMove = terrainsYetToMove[Random.Range(0,
                                                            terrainsYetToMove.Count)];

            // call the mover...
            TerrainMover(eastPos.x, eastPos.y,
                         eastPos.z,
                         terrainToMove);

        }
    }

    /// <summary>
    /// The same steps as MoveNorth, for the sector to the west.
    /// </summary>
    void MoveWest()
    {
        Vector3 westPos = GetWestPosition();
        if (!tMap.IsInPosition((int)westPos.x,
                                (int)westPos.z))
        {

            List<TerrainPages> terrainsYetToMove = new List<TerrainPages>();
            // this must not be occupied in terrainmap anymore
            // must not be occupied by player position
            // must not be occupied by last player position

            for (int i = 0; i < tPages.Count; i++)
            {
                if (tPages[i].currentPos != curSector &&
                    tPages[i].currentPos != westPos &&
                    tPages[i].currentPos != lastSector)
                {
                    terrainsYetToMove.Add(tPages[i]);
                }
            }

            TerrainPages terrainToMove = terrainsYetToMove[Random.Range(0,
                                                            terrainsYetToMove.Count)];

            // call the mover...
            TerrainMover(westPos.x, westPos.y,
                         westPos.z,
                         terrainToMove);

        }
    }

    /// <summary>
    /// Handles the south-west corner cell by filling the 2x2 block of sectors nearest the player:
    /// its own sector, west, south and south-west. All four cells are tested first. Each empty one
    /// is then filled in the order current, west, south, south-west, using a page chosen at random
    /// from those outside the block. A cell stays empty when no page lies outside the block.
    /// </summary>
    void MoveSouthWest(){

        Vector3 west = GetWestPosition();
        Vector3 south = GetSouthPosition();
        Vector3 southwest = GetSouthWestPosition();

        bool isEmptyWest = false;
        bool isEmptySouth = false;
        bool isEmptySouthWest = false;
        bool isEmptyCur = false;

        if(!tMap.IsInPosition((int)west.x,
                              (int)west.z)){
            isEmptyWest = true;
        }

        if(!tMap.IsInPosition((int)south.x,
                              (int)south.z)){
            isEmptySouth = true;
        }

        if(!tMap.IsInPosition((int)southwest.x,
                              (int)southwest.z)){
            isEmptySouthWest = true;
        }

        // The player's own sector is tested too, because only the origin is marked at start and a
        // sector the player walks into may have no page.
        if(!tMap.IsInPosition((int)curSector.x, 
                              (int)curSector.z)){
            isEmptyCur = true;
        }

        // if one of the independents positions of a corner
        // is empty then we need a random chunk
        if(isEmptyCur)
        {
            List<TerrainPages> terrainsYetToMove = new List<TerrainPages>();
            for (int i = 0; i < tPages.Count; i++)
            {
                // Excluding all four block cells keeps the pages that already cover the block in
                // place.
                if (tPages[i].currentPos != curSector &&
                    tPages[i].currentPos != south &&
                    tPages[i].currentPos != southwest &&
                    tPages[i].currentPos != west)
                {
                    terrainsYetToMove.Add(tPages[i]);
                }
            }

            if (terrainsYetToMove.Count > 0)
            {
                TerrainPages terrainToMove
                    = terrainsYetToMove[Random.Range(0,
                                            terrainsYetToMove.Count)];
                TerrainMover(curSector.x, curSector.y,
                         curSector.z,
                         terrainToMove);
            }
		}

		// These flags were taken before any move and stay valid: each move marks a block cell and
		// clears only a cell outside the block, since candidates never sit in it.
		if(isEmptyWest){
			
			// The list is rebuilt after each move, so a page just placed in the block is now
			// excluded.
			List<TerrainPages> terrainsYetToMove = new List<TerrainPages>();
			// this must not be occupied in terrainmap anymore
		    // must not be occupied by player position
			
			for(int i = 0; i < tPages.Count; i++){
				if(tPages[i].currentPos != curSector &&
					tPages[i].currentPos != south &&
					tPages[i].currentPos != southwest &&
					tPages[i].currentPos != west){
					terrainsYetToMove.Add(tPages[i]);
				}
			}

			if (terrainsYetToMove.Count > 0) {
				TerrainPages terrainToMove = terrainsYetToMove [Random.Range (0, 
			                                                     terrainsYetToMove.Count)];
				// call the mover...
				TerrainMover (west.x, west.y, 
						west.z, 
						terrainToMove);
			}
			
		}

		if(isEmptySouth){
			
			List<TerrainPages> terrainsYetToMove = new List<TerrainPages>();
			// this must not be occupied in terrainmap anymore
		    // must not be occupied by player position
			
			for(int i = 0; i < tPages.Count; i++){
				if(tPages[i].currentPos != curSector &&
					tPages[i].currentPos != south &&
					tPages[i].currentPos != southwest &&
					tPages[i].currentPos != west){
					terrainsYetToMove.Add(tPages[i]);
				}
			}

			if (terrainsYetToMove.Count > 0) {
				TerrainPages terrainToMove = terrainsYetToMove [Random.Range (0, 
			                                                     terrainsYetToMove.Count)];
				// call the mover...
				TerrainMover (south.x, south.y, 
						south.z, 
						terrainToMove);
			}			
		}

		if(isEmptySouthWest){
			List<TerrainPages> terrainsYetToMove = new List<TerrainPages>();
			// this must not be occupied in terrainmap anymore
		    // must not be occupied by player position
			
			for(int i = 0; i < tPages.Count; i++){
				if(tPages[i].currentPos != curSector &&
					tPages[i].currentPos != south &&
					tPages[i].currentPos != southwest &&
					tPages[i].currentPos != west){
					terrainsYetToMove.Add(tPages[i]);
				}
			}

			if (terrainsYetToMove.Count > 0) {
				TerrainPages terrainToMove = terrainsYetToMove [Random.Range (0, 
			                                                     terrainsYetToMove.Count)];
				// call the mover...
				TerrainMover (southwest.x, southwest.y, 
						southwest.z, 
						terrainToMove);
			}
		}
		
	}

	/// <summary>
	/// The same scheme as MoveSouthWest, for the block formed by the player's sector, south, east
	/// and south-east, filled in that order.
	/// </summary>
	void MoveSouthEast(){
		
		Vector3 south = GetSouthPosition();
		Vector3 east = GetEastPosition();
		Vector3 southeast = GetSouthEastPosition();
		
		bool isEmptySouth = false;
		bool isEmptyEast = false;
		bool isEmptySouthEast = false;
		bool isEmptyCur = false;
		
		if(!tMap.IsInPosition((int)south.x,
                              (int)south.z)){
			isEmptySouth = true;
		}
		
		if(!tMap.IsInPosition((int)east.x,
                              (int)east.z)){
			isEmptyEast = true;
		}
		
		if(!tMap.IsInPosition((int)southeast.x,
                              (int)southeast.z)){
			isEmptySouthEast = true;
		}
		
		if(!tMap.IsInPosition((int)curSector.x, 
                              (int)curSector.z)){
			isEmptyCur = true;
		}

        // if one of the independents positions of a corner
        // is empty then we need a random chunk
        if(isEmptyCur)
        {
            List<TerrainPages> terrainsYetToMove = new List<TerrainPages>();
            for (int i = 0; i < tPages.Count; i++)
            {
                if (tPages[i].currentPos != curSector &&
                    tPages[i].currentPos != south &&
                    tPages[i].currentPos != southeast &&
                    tPages[i].currentPos != east)
                {
                    terrainsYetToMove.Add(tPages[i]);
                }
            }

            if (terrainsYetToMove.Count > 0)
            {
                TerrainPages terrainToMove = terrainsYetToMove[Random.Range(0,
                                                        terrainsYetToMove.Count)];
                TerrainMover(curSector.x, curSector.y,
                     curSector.z,
                     terrainToMove);
            }
		}
		
		// move the rest
		if (isEmptySouth) {
			List<TerrainPages> terrainsYetToMove = new List<TerrainPages>();
			// this must not be occupied in terrainmap anymore
		    // must not be occupied by player position
	
			for (int i = 0; i < tPages.Count; i++) {
				if (tPages [i].currentPos != curSector &&
				tPages [i].currentPos != south &&
				tPages [i].currentPos != southeast &&
				tPages [i].currentPos != east) {
					terrainsYetToMove.Add (tPages [i]);
				}
			}
			
			if (terrainsYetToMove.Count > 0) {

                TerrainPages terrainToMove = terrainsYetToMove[Random.Range(0,
                                                            terrainsYetToMove.Count)];
                // call the mover...
                TerrainMover(south.x, south.y,
						south.z, 
						terrainToMove);
			}
		}
		
		if (isEmptyEast) {
			List<TerrainPages> terrainsYetToMove = new List<TerrainPages>();
			// this must not be occupied in terrainmap anymore
		    // must not be occupied by player position
			for (int i = 0; i < tPages.Count; i++) {
				if (tPages [i].currentPos != curSector &&
				     tPages [i].currentPos != south &&
				     tPages [i].currentPos != southeast &&
				     tPages [i].currentPos != east) {
					terrainsYetToMove.Add (tPages [i]);
				}
			}
			
			if (terrainsYetToMove.Count > 0) {
				TerrainPages terrainToMove = terrainsYetToMove [Random.Range (0, 
			                                                     terrainsYetToMove.Count)];
				// call the mover...
				TerrainMover (east.x, east.y, 
			              east.z, 
			              terrainToMove);
			}
		}
		
		if (isEmptySouthEast) {
			List<TerrainPages> terrainsYetToMove = new List<TerrainPages>();
			// this must not be occupied in terrainmap anymore
		    // must not be occupied by player position
			
			for (int i = 0; i < tPages.Count; i++) {
				if (tPages [i].currentPos != curSector &&
				     tPages [i].currentPos != south &&
				     tPages [i].currentPos != southeast &&
				     tPages [i].currentPos != east) {
					terrainsYetToMove.Add (tPages [i]);
				}
			}
			if (terrainsYetToMove.Count > 0) {
				TerrainPages terrainToMove = terrainsYetToMove [Random.Range (0, 
			                                                     terrainsYetToMove.Count)];
				// call the mover...
				TerrainMover (southeast.x, southeast.y, 
			              southeast.z, 
			              terrainToMove);
			}
		}
		
	}

    /// <summary>
    /// The same scheme as MoveSouthWest, for the block formed by the player's sector, west, north
    /// and north-west, filled in that order.
    /// </summary>
    void MoveNorthWest(){
		
		Vector3 west = GetWestPosition();
		Vector3 north = GetNorthPosition();
		Vector3 northwest = GetNorthWestPosition();
		
		bool isEmptyWest = false;
		bool isEmptyNorth = false;
		bool isEmptyNorthWest = false;
		bool isEmptyCur = false;
		
		if(!tMap.IsInPosition((int)west.x,
                              (int)west.z)){
			isEmptyWest = true;
		}
		
		if(!tMap.IsInPosition((int)north.x,
                              (int)north.z)){
			isEmptyNorth = true;
		}
		
		if(!tMap.IsInPosition((int)northwest.x,
                              (int)northwest.z)){
			isEmptyNorthWest = true;
		}
		
		if(!tMap.IsInPosition((int)curSector.x, 
                              (int)curSector.z)){
			isEmptyCur = true;
		}

        // if one of the independents positions of a corner
        // is empty then we need a random chunk
        if(isEmptyCur)
        {
            List<TerrainPages> terrainsYetToMove = new List<TerrainPages>();
            for (int i = 0; i < tPages.Count; i++)
            {
                if (tPages[i].currentPos != curSector &&
                    tPages[i].currentPos != north &&
                    tPages[i].currentPos != northwest &&
                    tPages[i].currentPos != west)
                {
                    terrainsYetToMove.Add(tPages[i]);
                }
            }

            if (terrainsYetToMove.Count > 0)
            {
                TerrainPages terrainToMove
                    = terrainsYetToMove[Random.Range(0,
                                            terrainsYetToMove.Count)];
                TerrainMover(curSector.x, curSector.y,
                         curSector.z,
                         terrainToMove);
            }
		}

		if(isEmptyWest){
			
			List<TerrainPages> terrainsYetToMove = new List<TerrainPages>();
			// this must not be occupied in terrainmap anymore
		    // must not be occupied by player position
			
			for(int i = 0; i < tPages.Count; i++){
				if(tPages[i].currentPos != curSector &&
					tPages[i].currentPos != north &&
					tPages[i].currentPos != northwest &&
					tPages[i].currentPos != west){
					terrainsYetToMove.Add(tPages[i]);
				}
			}

			if (terrainsYetToMove.Count > 0) {
				TerrainPages terrainToMove = terrainsYetToMove [Random.Range (0, 
			                                                     terrainsYetToMove.Count)];
				// call the mover...
				TerrainMover (west.x, west.y, 
						west.z, 
						terrainToMove);
			}
			
		}

		if(isEmptyNorth){
			
			List<TerrainPages> terrainsYetToMove = new List<TerrainPages>();
			// this must not be occupied in terrainmap anymore
		    // must not be occupied by player position
			
			for(int i = 0; i < tPages.Count; i++){
				if(tPages[i].currentPos != curSector &&
					tPages[i].currentPos != north &&
					tPages[i].currentPos != northwest &&
					tPages[i].currentPos != west){
					terrainsYetToMove.Add(tPages[i]);
				}
			}

			if (terrainsYetToMove.Count > 0) {
				TerrainPages terrainToMove = terrainsYetToMove [Random.Range (0, 
			                                                     terrainsYetToMove.Count)];
				// call the mover...
				TerrainMover (north.x, north.y, 
						north.z, 
						terrainToMove);
			}			
		}

		if(isEmptyNorthWest){
			List<TerrainPages> terrainsYetToMove = new List<TerrainPages>();
			// this must not be occupied in terrainmap anymore
		    // must not be occupied by player position
			
			for(int i = 0; i < tPages.Count; i++){
				if(tPages[i].currentPos != curSector &&
					tPages[i].currentPos != north &&
					tPages[i].currentPos != northwest &&
					tPages[i].currentPos != west){
					terrainsYetToMove.Add(tPages[i]);
				}
			}

			if (terrainsYetToMove.Count > 0) {
				TerrainPages terrainToMove = terrainsYetToMove [Random.Range (0, 
			                                                     terrainsYetToMove.Count)];
				// call the mover...
				TerrainMover (northwest.x, northwest.y, 
						northwest.z, 
						terrainToMove);
			}
		}
		
	}
	
/// <summary>
/// The same scheme as MoveSouthWest, for the block formed by the player's sector, east, north and
/// north-east, filled in that order.
/// </summary>
void MoveNorthEast(){
		
		Vector3 east = GetEastPosition();
		Vector3 north = GetNorthPosition();
		Vector3 northeast = GetNorthEastPosition();
		
		bool isEmptyEast = false;
		bool isEmptyNorth = false;
		bool isEmptyNorthEast = false;
		bool isEmptyCur = false;
		
		if(!tMap.IsInPosition((int)east.x,
                              (int)east.z)){
			isEmptyEast = true;
		}
		
		if(!tMap.IsInPosition((int)north.x,
                              (int)north.z)){
			isEmptyNorth = true;
		}
		
		if(!tMap.IsInPosition((int)northeast.x,
                              (int)northeast.z)){
			isEmptyNorthEast = true;
		}
		
		if(!tMap.IsInPosition((int)curSector.x, 
                              (int)curSector.z)){
			isEmptyCur = true;
		}

        // if one of the independents positions of a corner
        // is empty then we need a random chunk
        if(isEmptyCur)
        {
            List<TerrainPages> terrainsYetToMove = new List<TerrainPages>();
            for (int i = 0; i < tPages.Count; i++)
            {
                if (tPages[i].currentPos != curSector &&
                    tPages[i].currentPos != north &&
                    tPages[i].currentPos != northeast &&
                    tPages[i].currentPos != east)
                {
                    terrainsYetToMove.Add(tPages[i]);
                }
            }

            if (terrainsYetToMove.Count > 0)
            {
                TerrainPages terrainToMove
                    = terrainsYetToMove[Random.Range(0,
                                            terrainsYetToMove.Count)];
                TerrainMover(curSector.x, curSector.y,
                         curSector.z,
                         terrainToMove);
            }
		}

		if(isEmptyEast){
			
			List<TerrainPages> terrainsYetToMove = new List<TerrainPages>();
			// this must not be occupied in terrainmap anymore
		    // must not be occupied by player position
			
			for(int i = 0; i < tPages.Count; i++){
				if(tPages[i].currentPos != curSector &&
					tPages[i].currentPos != north &&
					tPages[i].currentPos != northeast &&
					tPages[i].currentPos != east){
					terrainsYetToMove.Add(tPages[i]);
				}
			}

			if (terrainsYetToMove.Count > 0) {
				TerrainPages terrainToMove = terrainsYetToMove [Random.Range (0, 
			                                                     terrainsYetToMove.Count)];
				// call the mover...
				TerrainMover (east.x, east.y, 
						east.z, 
						terrainToMove);
			}
			
		}

		if(isEmptyNorth){
			
			List<TerrainPages> terrainsYetToMove = new List<TerrainPages>();
			// this must not be occupied in terrainmap anymore
		    // must not be occupied by player position
			
			for(int i = 0; i < tPages.Count; i++){
				if(tPages[i].currentPos != curSector &&
					tPages[i].currentPos != north &&
					tPages[i].currentPos != northeast &&
					tPages[i].currentPos != east){
					terrainsYetToMove.Add(tPages[i]);
				}
			}

			if (terrainsYetToMove.Count > 0) {
				TerrainPages terrainToMove = terrainsYetToMove [Random.Range (0, 
			                                                     terrainsYetToMove.Count)];
				// call the mover...
				TerrainMover (north.x, north.y, 
						north.z, 
						terrainToMove);
			}			
		}

		if(isEmptyNorthEast){
			List<TerrainPages> terrainsYetToMove = new List<TerrainPages>();
			// this must not be occupied in terrainmap anymore
		    // must not be occupied by player position
			
			for(int i = 0; i < tPages.Count; i++){
				if(tPages[i].currentPos != curSector &&
					tPages[i].currentPos != north &&
					tPages[i].currentPos != northeast &&
					tPages[i].currentPos != east){
					terrainsYetToMove.Add(tPages[i]);
				}
			}

			if (terrainsYetToMove.Count > 0) {
				TerrainPages terrainToMove = terrainsYetToMove [Random.Range (0, 
			                                                     terrainsYetToMove.Count)];
				// call the mover...
				TerrainMover (northeast.x, northeast.y, 
						northeast.z, 
						terrainToMove);
			}
		}
		
	}

    //-------------------------------//
    // SUB SECTORS
    //-------------------------------//
    Vector3 ToPosSubSectorOffset()
    {
        // Needs curTerrainPos for the current frame. Example: x = -500 floors to sector -1 with
        // origin -2000, giving an offset of 1500, so the offset is never negative.
        return player.transform.position - curTerrainPos;
    }

    /// <summary>
    /// Buckets an offset into 500-unit cells on x and z, numbered row by row from the south-west:
    /// cell = 4 * row + column + 1, with row and column from 0 to 3. Example: offset (700, y, 1200)
    /// is column 1, row 2, so cell 10. The y value is ignored.
    /// </summary>
    int GetSubSector(Vector3 pos)
    {

        float tx = pos.x;
        float tz = pos.z;

        // The southern row has no lower bound on z, and the eastern column (tx >= 1500) has no
        // upper bound on x.
        if (tx >= 0f && tx < 500
             && tz < 500)
        {
            return 1;
        }
        else if (tx >= 500f && tx < 1000
             && tz < 500)
        {
            return 2;
        }
        else if (tx >= 1000f && tx < 1500
             && tz < 500)
        {
            return 3;
        }
        else if (tx >= 1500f
             && tz < 500)
        {
            return 4;
        }
        else if (tx >= 0 && tx < 500
          && tz >= 500f && tz < 1000)
        {
            return 5;
        }
        else if (tx >= 500f && tx < 1000
             && tz >= 500f && tz < 1000)
        {
            return 6;
        }
        else if (tx >= 1000f && tx < 1500
             && tz >= 500f && tz < 1000)
        {
            return 7;
        }
        else if (tx >= 1500f
             && tz >= 500f && tz < 1000)
        {
            return 8;
        }
        else if (tx >= 0 && tx < 500
          && tz >= 1000f && tz < 1500)
        {
            return 9;
        }
        else if (tx >= 500f && tx < 1000
             && tz >= 1000f && tz < 1500)
        {
            return 10;
        }
        else if (tx >= 1000f && tx < 1500
             && tz >= 1000f && tz < 1500)
        {
            return 11;
        }
        else if (tx >= 1500f
             && tz >= 1000f && tz < 1500)
        {
            return 12;
        }
        else if (tx >= 0 && tx < 500
          && tz >= 1500f)
        {
            return 13;
        }
        else if (tx >= 500f && tx < 1000
             && tz >= 1500f)
        {
            return 14;
        }
        else if (tx >= 1000f && tx < 1500
             && tz >= 1500f)
        {
            return 15;
        }
        else
        {
            // Anything not matched above returns 16. That includes a negative x, which
            // UpdatePositions keeps out with its x > 0 guard.
            return 16;
        }
    }

    //----------------------//
    // GET POSITION VALUES
    //----------------------//
    public Vector3 ToActualPositionFromSector(Vector3 pos)
    {
        // Component-wise scaling; example: sector (-1, 1, -1) becomes (-2000, 1000, -2000) with
        // the defaults.
        pos = new Vector3(pos.x * terrainWidth,
                                     pos.y * terrainHeight,
                                     pos.z * terrainDepth);
        return pos;

    }

    /// <summary>
    /// Floors a world position to a sector index. Example with width 2000: x = 3500 gives 1, x =
    /// -500 gives -1, so negative positions floor instead of truncating to 0.
    /// </summary>
    public Vector3i ToSectorPosition(Vector3 pos)
    {

        int ux = (int)pos.x;
        int uy = (int)pos.y;
        int uz = (int)pos.z;

        // Floored, so x in (-2000, 0) gives -1 and an exact multiple such as -2000 gives -1 too.
        ux = (int)Mathf.Floor(pos.x / terrainWidth);
        uz = (int)Mathf.Floor(pos.z / terrainDepth);

        // y never comes from world height; it is set to -z, the convention the direction getters
        // and TerrainMover keep, so two sector vectors compare equal exactly when their x and z
        // match.
        uy = (uz * -1);
        return new Vector3i(ux, uy, uz);
    }
}
