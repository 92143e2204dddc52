/*
 * Edit-mode component that holds a guard's waypoint data and draws its path as gizmos.
 * setProperties fills waypointOrder with 0 to n-1, finds the child objects named Waypoints and
 * Spawnpoint, and then calls populateWaypoints to gather their transforms. OnRenderObject applies
 * the force flags set through the write-only properties. It shows or hides each waypoint renderer
 * and flips wpOn. wpOn in turn controls gizmo drawing and, in play mode, the spawn renderer.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


[ExecuteInEditMode]
public class EditorGuard : MonoBehaviour
{
  #region '' FIELDS ''

  public delegate void DeleteAction ();

  public static event DeleteAction OnDestroyed;

  private int                numberOfWayPoints;
  /// <summary>
  /// Indices into wpTransform; each consecutive pair of entries is one drawn path segment.
  /// </summary>
  public  List<int>          waypointOrder = new List<int>();
  public  List<float>        waypointDelay = new List<float>();
  public  List<Transform>    wpTransform = new List<Transform>();
  [SerializeField]
  private GameObject         wpFolder;
  [SerializeField]
  private GameObject         wpSpawn;
  private SkinnedMeshRenderer    spawnRenderer;

  private bool wpOn;
  private bool setWpOn;
  private bool setWpOff;
  private bool forceWpOn;
  private bool forceWpOff;

  #endregion
  #region '' PROPERTIES ''

  public int	NumberOfWayPoints
  {
    set 
    {
      numberOfWayPoints = value;
    }
  }
  
  public bool SetWpOn
  {
    set 
    {
      setWpOn = value;
    }
  }
  
  public bool SetWpOff
  {
    set 
    {
      setWpOff = value;
    }
  }
  
  public bool ForceWpOn
  {
    set 
    {
      forceWpOn = value;
    }
  }
  
  public bool ForceWpOff
  {
    set 
    {
      forceWpOff = value;
    }
  }

  #endregion

  #region '' UNITY METHODS ''

  void Awake()
  {
    // wpSpawn must already be assigned, or this lookup throws.
    spawnRenderer = wpSpawn.GetComponentInChildren<SkinnedMeshRenderer>();
  }

  void OnEnable()
  {
    spawnRenderer = wpSpawn.GetComponentInChildren<SkinnedMeshRenderer>();
  }
  void OnDisable()
  {
  }
  void OnApplicationQuit()
  {
  }

  void Update()
  {
  }

  void OnDestroy()
  {
  }

	#endregion



  public void setProperties(int numberOfWaypoints)
  {
    numberOfWayPoints = numberOfWaypoints;
    
    // Appends without clearing, so calling setProperties(3) twice leaves 0,1,2,0,1,2.
    for(int i = 0; i < numberOfWayPoints; i++)
    {
      waypointOrder.Add(i);
    }
    
    Transform[] t = GetComponentsInChildren<Transform>();
    
    // The search takes the first match and includes this object itself.
    foreach(Transform tr in t)
    {
      if(tr.name == "Waypoints")
      {
        wpFolder = tr.gameObject;
        break;
      }
    }
    
    foreach(Transform trr in t)
    {
      if(trr.name == "Spawnpoint")
      {
        wpSpawn = trr.gameObject;
        break;
      }
    }
    
    populateWaypoints();
  }



  void OnDrawGizmos()
  {
    if(wpOn)
    {
      Gizmos.color = Color.red;
  
      // Colours alternate: blue for even i, red for odd. For i=0 the lines run from order[0] to
      // order[1]. Each segment is a fan of five lines from the current waypoint to the next
      // waypoint's centre and to points 0.5 and 0.9 above and below it along that waypoint's up
      // axis.
      for(int i = 0; i < waypointOrder.Count-1; i++)
      {
        if(i%2 != 0)
        {
          Gizmos.color = Color.red;
        }
        else
        {
          Gizmos.color = Color.blue;
        }
        
        Gizmos.DrawLine(wpTransform[waypointOrder[i]].position, wpTransform[waypointOrder[i+1]].position + wpTransform[waypointOrder[i+1]].up*0.5f);
        Gizmos.DrawLine(wpTransform[waypointOrder[i]].position, wpTransform[waypointOrder[i+1]].position + wpTransform[waypointOrder[i+1]].up*0.9f);
        Gizmos.DrawLine(wpTransform[waypointOrder[i]].position, wpTransform[waypointOrder[i+1]].position - wpTransform[waypointOrder[i+1]].up*0.5f);
        Gizmos.DrawLine(wpTransform[waypointOrder[i]].position, wpTransform[waypointOrder[i+1]].position - wpTransform[waypointOrder[i+1]].up*0.9f);
        Gizmos.DrawLine(wpTransform[waypointOrder[i]].position, wpTransform[waypointOrder[i+1]].position);
      }
    }
	}

  

  void OnRenderObject()
  {
    // In play mode the spawn renderer follows wpOn; in edit mode it is always shown.
    if(Application.isPlaying)
    {
      if(spawnRenderer)
      {
        if(wpOn)
        {
          spawnRenderer.enabled = true;
        }
        else
        {
          spawnRenderer.enabled = false;
        }
      }
    }
    else if(!Application.isPlaying)
    {
      if(spawnRenderer)
      {
        spawnRenderer.enabled = true;
      }
    }
    
    // forceWpOn takes precedence and stays true after switching on, so the forceWpOff branch is
    // reached only once ForceWpOn has been set back to false.
    if(forceWpOn)
    {
      if(!wpOn && forceWpOn)
      {
        // Starts at 1 to skip the spawn point in slot 0; each waypoint object needs a Renderer.
        for(int i = 1; i < wpTransform.Count; i++)
        {
          wpTransform[i].GetComponent<Renderer>().enabled = true;
        }  
        
        if(Application.isPlaying)
        {
          Debug.Log("lala");
        }
        
        setWpOn = false;
        setWpOff = false;
        wpOn = true;
        forceWpOff = false;
      }
    }
    else if(forceWpOff)
    {
      if(wpOn && forceWpOff)
      {
        for(int i = 1; i < wpTransform.Count; i++)
        {
          wpTransform[i].GetComponent<Renderer>().enabled = false;
        }
        
        setWpOff = false;
        setWpOn = false;
        wpOn = false;
        forceWpOn = false;
      }
    }
  }

  void OnSceneGUI()
  {
    
	}

  public void populateWaypoints()
  {
    // The returned list includes wpFolder's own transform. Slot 0 is then replaced with the spawn
    // point, so only the folder's descendants follow it.
    wpTransform = wpFolder.GetComponentsInChildren<Transform>().ToList();
    wpTransform[0] = wpSpawn.transform;
  }

  public Transform GetSpawnPoint()
  {
    return wpSpawn.transform;
  }
}
