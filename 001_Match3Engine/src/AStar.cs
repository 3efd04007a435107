/*
 * Runs A* over the waypoint graph supplied by an IWaypointPathfinder, from the unlocked waypoint
 * nearest the start to the one nearest the goal. FindPath resets the per-search state and seeds a
 * binary min-heap (sortedOpenList) with the start node. It then keeps popping the cheapest node
 * and expanding its neighbours until the goal itself is popped. openList and closedList are
 * indexed by waypoint ID, and each open node stores its heap slot in sortedIndex, so the BH
 * methods must update that slot on every swap. After walking the parent links back, the route is
 * reversed and its first or last point may be dropped.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;
public class AStar
{
  private IWaypointPathfinder _pathFinder;

  /// <summary>
  /// Indexed by waypoint ID, and a non-null slot means that node is open.
  /// </summary>
  private WaypointListNode[] openList;
  private WaypointListNode[] closedList;
  private WaypointListNode startNode;
  private WaypointListNode endNode;
  private WaypointListNode currentNode;
  private List<NodeSearch> sortedOpenList = new List<NodeSearch>(); //This is our binary sorted list, used for getting the lowest F value very fast

  public bool freeSpot = true;
  //If we have two objects with a W between them, a direct line can not be formed between them
  //Therefore we need to check if the Waypoint we are going to be at is free
  //If not freeSpot equals false then we need to remove the wayPoint close to the target position

  public AStar(IWaypointPathfinder pathFinder)
  {
    _pathFinder = pathFinder;
    // Both lookup arrays are sized once from the node count, so every waypoint ID used in a search
    // must be smaller than that count.
    openList = new WaypointListNode[_pathFinder.GetNodes().Count()];
    closedList = new WaypointListNode[_pathFinder.GetNodes().Count()];
  }

  public List<IPathPoint> FindPath(Vector3 startPos, Vector3 endPos)
  {
    List<IPathPoint> retPath = new List<IPathPoint>();
    SetStartAndEndNode(startPos, endPos); //We never use actual start and end, but instead the closest
                                          //waypoints to make the path.
    CheckEndPosition(endPos);
    if (startNode != null && endNode != null)
    {
      // The arrays and heap are reused between calls on the same instance, so every search must
      // start from empty lists.
      Array.Clear(openList, 0, openList.Length);
      Array.Clear(closedList, 0, openList.Length);
      
      if (sortedOpenList.Count > 0)
      {
        sortedOpenList.Clear();
      }

      
      openList[startNode.ID] = startNode;
      BHInsertNode(new NodeSearch(startNode.ID, startNode.F));
      bool pathFound = false;
      // The loop ends when the goal is popped from the heap, not when it is first discovered, so
      // the goal's G is final at that point.
      while (!pathFound)
      {
        if (sortedOpenList.Count == 0)
        {
          if (ResourceManager.GetGeneralSettings().DebugMode)
          {
            Debug.Log("Empty Openlist, closedList");
          }
          // An empty heap means the goal cannot be reached, and this returns an empty list;
          // failing to find start or end nodes returns null instead.
          return new List<IPathPoint>();
        }
        //Lowest F cost
        int lowestNodeId = BHGetLowest();
        // The cheapest node moves to the closed list and its open slot is cleared, so neighbour
        // checks skip it from now on.
        currentNode = openList[lowestNodeId];
        closedList[currentNode.ID] = currentNode;
        openList[lowestNodeId] = null;
        if (currentNode.ID == endNode.ID)
        {
          pathFound = true;
        }
        else
        {
          NeighbourCheck();
        }
      }
      //Reconstruct path
      while (true)
      {
        retPath.Add(currentNode.wayPoint);
        if (currentNode.parent != null)
        {
          currentNode = currentNode.parent;
        }
        else
        {
          break;//We have come to the start;
        }
      }
      retPath.Reverse();
      if (freeSpot && _pathFinder.GetSearchMethod() == WaypointMethod.ClosestWaypoint)
      {//If the end position does not equal a position along the path
        //Use when using wander, object is not at a waypoint but needs to find a path to the next waypoint
        //This is because breadth picks the closest point which in itself cannot be a direct path
        retPath.Add(new PathPoint() { Position = endPos }); //Lägg till end position sist
        // Drops the goal waypoint when the target is nearer to the point before it than that point
        // is to the goal waypoint; e.g. with A, W, T where |T-A| is 3 and |A-W| is 5, W is
        // removed, leaving A, T.
        if (retPath.Count > 2 && //if retPath has more then 2 indexes and the distance form endpoint and point on path is closer than the other path point
          ((WaypointUtils.GetWaypointDistance(retPath[(retPath.Count - 1)].Position, retPath[(retPath.Count - 3)].Position) < WaypointUtils.GetWaypointDistance(retPath[(retPath.Count - 3)].Position, retPath[(retPath.Count - 2)].Position)) && freeSpot))
        {//Then remove path point on path
          retPath.RemoveAt((retPath.Count - 2));
        }

      }

      // Drops the start waypoint when the next point is nearer to the real start than to the start
      // waypoint; e.g. |P-startPos| of 2 against |S-P| of 6 removes S, so the character heads
      // straight to P.
      if (retPath.Count > 1 && WaypointUtils.GetWaypointDistance(retPath[1].Position, startPos) < WaypointUtils.GetWaypointDistance(retPath[0].Position, retPath[1].Position))
      {
        retPath.RemoveAt(0);
      }
      return retPath;
    }
    // Reached only when no start or end waypoint could be found.
    return null;
  }

  private void CheckEndPosition(Vector3 end)
  {//We do not need to check this if the end position equals a point
    this.freeSpot = true;
  }

  private void SetStartAndEndNode(Vector3 start, Vector3 end)
  {
    // The goal is chosen first so the start search can be limited to the goal's group; if no goal
    // is found, both nodes stay null.
    endNode = FindClosestNode(end);
    if (endNode == null)
    {
      startNode = null;
      return;
    }
    startNode = FindClosestNode(start, endNode);
    
  }

  /// <summary>
  /// Scans every node and keeps the unlocked one at the smallest distance; on a tie, the first one
  /// found wins. The wrapper has zero costs and no parent, which makes it a valid root for a
  /// search.
  /// </summary>
  private WaypointListNode FindClosestNode(Vector3 pos, WaypointListNode otherNode = null)
  {
    Stopwatch stopwatch = new Stopwatch ();
		stopwatch.Start();
    int id = -1;
    float lowest = Mathf.Infinity;

    foreach (IWaypointNode n in _pathFinder.GetNodes())
    {
      if (n.IsLocked())
        continue;

      if (otherNode != null)
	    {
	      // Keeps the start in the goal's group, so the start and goal always share a group.
	      if (otherNode.groupId != n.GetGroupId())
	        continue;
      }

      float wp = WaypointUtils.GetWaypointDistance(n.Position, pos);
      if (wp < lowest)
      {
        id = n.GetID ();
        lowest = wp;
      }
    }

    if (id > -1)
    {
	    IWaypointNode wayPoint = _pathFinder.GetById(id);
      WaypointListNode waypointListNode = new WaypointListNode (wayPoint: wayPoint, parent: null, G: 0, F: 0, H: 0);
      waypointListNode.groupId = wayPoint.GetGroupId();
      return waypointListNode;
    }

    return null;
  }


  private void NeighbourCheck()
  {
    for (int i = 0; i < currentNode.wayPoint.GetNeighborsCount(); i++)
    {
      IWaypointNode neighbour = currentNode.wayPoint.GetNeighbor(i); //Generate one neighbout
			if (neighbour != null && !neighbour.IsLocked() && !OnClosedList (neighbour.GetID ())) {
					if (!OnOpenList (neighbour.GetID ())) {
						WaypointListNode tentativeNode = new WaypointListNode(neighbour, currentNode, 0, 0, 0);	
						// H is the straight-line distance to the goal and G adds up edge
						// distances; e.g. parent G 4 plus an edge of 3 gives G 7, and with H 5
						// that makes F 12.
						tentativeNode.H = GetHeuristics (endNode.Position, neighbour.Position);
						tentativeNode.G = GetMovementCost (currentNode.Position, neighbour.Position) + currentNode.G;
						tentativeNode.F = tentativeNode.H + tentativeNode.G;
						openList [tentativeNode.ID] = tentativeNode;
						BHInsertNode(new NodeSearch(tentativeNode.ID, tentativeNode.F));
					} else {
						WaypointListNode connectedNode = GetNodeFromOpenList (neighbour.GetID ()); //Retreive it from the open list
						// An open node is re-parented only if reaching it through the current node
						// is strictly cheaper. Costs only fall here, so BHSortNode only needs to
						// move the entry upward.
						if (currentNode.G + GetMovementCost (currentNode.Position, neighbour.Position) < openList [neighbour.GetID ()].G) {
							connectedNode.parent = currentNode; //Adjust parent so we always have the cheapest nodes
							connectedNode.G = currentNode.G + GetMovementCost (currentNode.Position, neighbour.Position);
							connectedNode.F = connectedNode.G + connectedNode.H;
              BHSortNode(connectedNode.ID, connectedNode.F);
            }

					}	
			}
		}
	}


  private void ChangeFValue(int id, int F)
  {
    foreach(NodeSearch node in sortedOpenList)
    {
      if(node.ID == id)
      {
        node.F = F;
      }
    }
  }

	private bool OnOpenList(int id)
	{
    return (openList[id] != null) ;
	}

  private bool OnClosedList(int id)
  {
    return (closedList[id] != null);
  }

	float GetHeuristics(Vector3 p1, Vector3 p2)
	{		
		return WaypointUtils.GetWaypointDistance(p1, p2);
	}

	float GetMovementCost(Vector3 p1, Vector3 p2)
	{										
    return WaypointUtils.GetWaypointDistance(p1, p2);
	}

	WaypointListNode GetNodeFromOpenList(int id)
	{
	  return (openList[id] != null) ? openList[id] : null;
	}

  /// <summary>
  /// Min-heap insert keyed on Fv: the entry is appended at the end and swapped upward while it is
  /// cheaper than its parent. openList[ns.ID] must already be set, because the node's sortedIndex
  /// is written there.
  /// </summary>
  private void BHInsertNode(NodeSearch ns)
  {
		if (sortedOpenList.Count == 0) {
			sortedOpenList.Add (ns);
			openList [ns.ID].sortedIndex = 0;
		} else {
			sortedOpenList.Add (ns);
			bool swap = true;
			int index = sortedOpenList.Count - 1;
			openList [ns.ID].sortedIndex = index;
			while (swap) {
				// The parent of slot i is (i-1)/2; e.g. slots 3 and 4 both have parent 1.
				int parent = Mathf.FloorToInt ((index - 1) / 2);
				if (index == 0) {
					//We have reached the root
					openList [sortedOpenList [index].ID].sortedIndex = 0;
					swap = false;
				}
	            else if (sortedOpenList[index].Fv < sortedOpenList[parent].Fv) 
				{
					//Swap
					NodeSearch currentIndexNode = sortedOpenList [parent];
					sortedOpenList [parent] = sortedOpenList [index];
					sortedOpenList [index] = currentIndexNode;
					//The element needs to be updated in the open list as well, since that is hashed
					openList [sortedOpenList [index].ID].sortedIndex = index;
					openList [sortedOpenList [parent].ID].sortedIndex = parent;
					index = parent;					
				} 
				else 
				{
					swap = false;
					//We are done here
				}
			}
    }
  }

	/*
	 * We only change the Fvalue of a node if it has already  been part of the sorted open list
	 * We do this by changing the Fvalue and by this check up if any node underneath needs to
	 * change order
	 * 
	 */
	private void BHSortNode(int id, float F)
	{
    bool swap = true;
    // Finds the heap slot through the open node's sortedIndex instead of searching the list.
    int index = openList[id].sortedIndex;
	sortedOpenList [index].Fv = F;
    while (swap)
    {
      int parent = Mathf.FloorToInt((index - 1) / 2);
      if (index == 0)
      {
        swap = false;
        openList[sortedOpenList[index].ID].sortedIndex = 0;
      }
      else if(sortedOpenList[index].Fv < sortedOpenList[parent].Fv)
      {
        //Swap
        NodeSearch currentIndexNode = sortedOpenList[parent];
        sortedOpenList[parent] = sortedOpenList[index];
        sortedOpenList[index] = currentIndexNode;

        openList[sortedOpenList[index].ID].sortedIndex = index;
        openList[sortedOpenList[parent].ID].sortedIndex = parent;
        index = parent;
      }
      else
      {
        swap = false;
        //We are done here
      }
    }
  }

  /// <summary>
  /// Removes the root, which has the lowest Fv, and returns its ID. The last entry moves to the
  /// root and is swapped with its smaller child while that child is cheaper. Returns -1 on an empty
  /// heap; FindPath checks for that before calling.
  /// </summary>
  private int BHGetLowest()
  {
		if (sortedOpenList.Count == 1) {
			int retId = sortedOpenList[0].ID;
			sortedOpenList.RemoveAt (0);
			return retId;
		} else {
			if (sortedOpenList.Count > 1) {
				int retVal = sortedOpenList [0].ID;
				sortedOpenList [0] = sortedOpenList [sortedOpenList.Count - 1];
				sortedOpenList.RemoveAt (sortedOpenList.Count - 1);
				openList [sortedOpenList [0].ID].sortedIndex = 0;
				int index = 0;
				bool swap = true;
				while (swap) {
					// The children of slot i are 2i+1 and 2i+2; e.g. slot 1 has children 3 and 4.
					int leftChild = (index * 2) + 1;
					int rightChild = (index*2) + 2;
					int indexToCheck = -1;
					if (leftChild < sortedOpenList.Count) {
						indexToCheck = leftChild;
					} else {
						//We are done swapping
						break;
					}
					if (rightChild < sortedOpenList.Count) {
						if (sortedOpenList [rightChild].Fv < sortedOpenList [leftChild].Fv){
							indexToCheck = rightChild;
						}
					}

					if (sortedOpenList [index].Fv > sortedOpenList [indexToCheck].Fv) {
						//Swap
						NodeSearch currentIndexNode = sortedOpenList[index];
						sortedOpenList [index] = sortedOpenList [indexToCheck];
						sortedOpenList [indexToCheck] = currentIndexNode;
						openList[sortedOpenList[index].ID].sortedIndex = index;
						openList[sortedOpenList[indexToCheck].ID].sortedIndex = indexToCheck;
						index = indexToCheck;	
					} else {
						break;
					}

				}
				return retVal;
			} 
		}	
		return -1;
	}
}
