/*
 * Runs one pipe puzzle level. Start turns each interactive cell by a random multiple of 90 degrees
 * and hooks its clicks. Each click turns that cell a further 90 degrees and retraces the water
 * path from the start station, hopping through neighbouring cells whose pipe ends overlap. When
 * the trace reaches lastPipe and lastPipe touches the end station, clicks are locked and
 * AnimateWaterFlow fills the route cell by cell. The end and flower animations follow, and
 * lastPipeDone raises EndLevel. DoSound passes 2 for a turn and 1 for a solved path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EduUtils.Events;
using EduUtils.GameUtil;
using System;
using EduUtils.Interface.Data;
using UnityEngine.Events;

public class PipeGameLevel : MonoBehaviour {
    /// <summary>
    /// Raised by lastPipeDone. For a five-cell route that is 0.3 + 5 × 0.3 + 1.05 + 0.2 + 2 = 5.05
    /// seconds after the solving click.
    /// </summary>
    public event UnityAction EndLevel;
    
    /// <summary>
    /// Result of the most recent checkPath. isComplete is the separate latch that stops clicks.
    /// </summary>
    [ReadOnly]
    public bool pathIsComplete = false;
    public PipeElementGrid grid;
    public PipeElement startPoint;
    public PipeElement endPoint;
    /// <summary>
    /// Indices into the first grid dimension, the x of grid[p.x][p.y].
    /// </summary>
    public int firstPipeIndex;
    public int lastPipeIndex;
    
    public Animator flowerAnimator;
    public Animator startWaterFlowAnimator;
    public Animator endWaterFlowAnimator;

    private PipeElement firstPipe;
    private PipeElement lastPipe;
    /// <summary>
    /// Set once the end station is reached and never cleared, so later clicks are ignored.
    /// </summary>
    private bool isComplete = false;
    private bool canClick = true;

    void Start() {
        // firstPipe is the last entry of grid[firstPipeIndex] and lastPipe the first entry of
        // grid[lastPipeIndex]. With five entries and firstPipeIndex 2, firstPipe is grid[2][4].
        firstPipe = grid[firstPipeIndex][grid[firstPipeIndex].elements.Length - 1];
        lastPipe = grid[lastPipeIndex][0];
        foreach (PipeElement pElement in grid) {
            // Only interactive cells get a handler and a scramble. Random.Range(0, 4) on ints
            // yields 0 to 3, so the start turn is 0, 90, 180 or 270 degrees.
            if (pElement.activePipe.interactive) {
                pElement.gameObject.AddComponent<PipeElementEvent>().MouseEvent += interactiveElementClick;
                pElement.transform.set2DRotation(pElement.transform.get2DRotation() + 90f * UnityEngine.Random.Range(0, 4));
            }
        }
    }
    
    public event UnityAction<int> DoSound;
    
    /// <summary>
    /// Acts only on a press while clicks are allowed and the level is unsolved. The turn is applied
    /// before checkPath so the trace sees the new orientation.
    /// </summary>
    void interactiveElementClick(PipeElement target, MouseEventType type) {
        if (type == MouseEventType.MOUSE_DOWN && canClick && !isComplete) {
            if (DoSound != null) {
                DoSound(2);
            }
            target.transform.set2DRotation(target.transform.get2DRotation() + 90f);
            checkPath();
        }
    }
    
    /// <summary>
    /// Rebuilds the route from scratch on each call. It stops when no neighbour connects to the
    /// current exit, or when the reached cell is lastPipe and lastPipe touches the end station.
    /// </summary>
    void checkPath() {
        // The start station's outlet must overlap an end of firstPipe, otherwise the path is
        // broken before it begins.
        PipePathCollision startHit = firstPipe.activePipe.getColision(startPoint.activePipe.getExitCollider(null, true));
        if (startHit == null) {
            Debug.Log("Path terminates at first  pipe");
            pathIsComplete = false; return;
        }
        List<PipeElement> route = new List<PipeElement>();
        List<Vector3> waypos = new List<Vector3>();
        bool pathCheckDone = false;
        
        route.Add(firstPipe);
        waypos.Add(firstPipe.activePipe.getExitCollider(startHit.collider).transform.position);
        
        
        BoxCollider2D lastCollider = null;
        // This is the end of firstPipe's first pair opposite the end touching the start. When the
        // hit end belongs to another pair, col1 of the first pair is used.
        BoxCollider2D firstEntrance = startHit.collider == firstPipe.activePipe.colliders[0].col1 ? firstPipe.activePipe.colliders[0].col2 : firstPipe.activePipe.colliders[0].col1;
        
        while (!pathCheckDone) {//Loop
            int current = route.Count - 1;
            // On the first pass lastCollider is null, so, provided no pair holds a null collider,
            // the lookup finds nothing and firstEntrance becomes the exit. Later, lastCollider is
            // the end where the current cell was entered, and its partner is the exit.
            lastCollider = route[current].activePipe.getExitCollider(lastCollider) == null ? firstEntrance : route[current].activePipe.getExitCollider(lastCollider);
            GridPoint[] neigbors = grid.getNeighbors(grid.getPositionOfDirectChild(route[current]), false);
            // The first neighbouring pipe that overlaps the exit supplies both the next cell and
            // the end it was entered through.
            PipePathCollision colisionInfo = checkCollisions(lastCollider, neigbors);
            // No neighbour touches the exit, so the trace ends unsolved at this cell.
            if (colisionInfo == null) {
                pathCheckDone = true;
                Debug.Log("Path terminates wrong:" + route[current]);
                pathIsComplete = false;
            } else {
                //add current to path
                lastCollider = colisionInfo.collider;
                route.Add(colisionInfo.target.parentElement);
                waypos.Add(colisionInfo.collider.transform.position);
                //Check for the end
                if (colisionInfo.target.parentElement == lastPipe && lastPipe.activePipe.getColision(endPoint.activePipe.getExitCollider(null, true)) != null) {
                    isComplete = true;
                    pathCheckDone = true;
                    pathIsComplete = true;
                    if (DoSound != null) {
                        DoSound(1);
                    }
                    Debug.Log("Path terminates at end station");
                    ColorizePath(route);
                }
            }
        }
    }
    
    /// <summary>
    /// Clearing canClick first keeps rotations from changing the route while it is animated.
    /// </summary>
    void ColorizePath(List<PipeElement> route) {
        canClick = false;
        StartCoroutine (AnimateWaterFlow(route));
    }
    
    
    /// <summary>
    /// Walks the route from its last cell back to firstPipe, enabling the third child of each
    /// active pipe 0.3 s apart after orienting it. Each orientation is set from the cell's Z
    /// rotation and, except for the last cell, from the numbers parsed from route[i+1]'s name.
    /// Names must split on '_' into at least three parts with integers at positions 1 and 2.
    /// </summary>
    IEnumerator AnimateWaterFlow(List<PipeElement> route) {
        //Animation of water coming from the start position
        startWaterFlowAnimator.Play("flow1", 0);
        //Wait for the tap animation to finish
        yield return new WaitForSeconds (0.3f);
        
        for (int i = route.Count - 1; i >= 0; i--) {
            //transform and gameobject of the active pipe water flow animation
            Transform activePipeWaterFlowTransform = route[i].activePipe.gameObject.transform.GetChild(2);
            GameObject activePipeWaterFlowGameobject = activePipeWaterFlowTransform.gameObject;
            
            //split the name of the active pipe element in case we need to know the X or Y position of it
            string[] activePipeNameSplited = route[i].name.Split (new Char[]{'_'});
            int activePipeX = int.Parse (activePipeNameSplited[1]);
            int activePipeY = int.Parse (activePipeNameSplited[2]);
            
            //the rotation position of the pipe element
            float pipeElementRotationZ = (route[i].transform.rotation.eulerAngles.z + 1f) % 360f - 1f;
            //Check for curve pipe
            //!!!!!!Because we are going through the route list backwards we need to calculate the new path the water will flow
            if (route[i].elementType == PipeElement.PipeElementType.CURVE) {
                // The last cell has no successor, so only its rotation decides. A curve at about
                // 90 degrees is turned 90 degrees and mirrored on X.
                if (i == route.Count - 1) {
                    if (pipeElementRotationZ >= 89f && pipeElementRotationZ <= 91f) {
                        activePipeWaterFlowTransform.Rotate (new Vector3 (0f, 0f, 90f));
                        activePipeWaterFlowTransform.localScale = new Vector3 (-1f, 1f, 1f);
                    }
                } else {
                    //If the pipe element's rotation Z is between -1 and 1
                    if (pipeElementRotationZ >= -1f && pipeElementRotationZ <= 1f) {
                        //in route list the next pipe element is before. We need the name of it to calculate the future position
                        string[] nextActivePipeNameSplited = route[i + 1].name.Split (new Char[]{'_'});
                        int nextActivePipeX = int.Parse (nextActivePipeNameSplited[1]);
                        //Check if the next pipe element is on the left. If true, will flip the flow path and rotate the gameobject
                        if (nextActivePipeX < activePipeX) {
                            activePipeWaterFlowTransform.Rotate (new Vector3 (0f, 0f, 90f));
                            activePipeWaterFlowTransform.localScale = new Vector3 (-1f, 1f, 1f);
                        }
                    } else if (pipeElementRotationZ >= 89f && pipeElementRotationZ <= 91f) {
                        string[] nextActivePipeNameSplited = route[i + 1].name.Split (new Char[]{'_'});
                        int nextActivePipeY = int.Parse (nextActivePipeNameSplited[2]);
                        if (nextActivePipeY < activePipeY) {
                            activePipeWaterFlowTransform.Rotate (new Vector3 (0f, 0f, 90f));
                            activePipeWaterFlowTransform.localScale = new Vector3 (-1f, 1f, 1f);
                        }                        
                    } else if (pipeElementRotationZ >= 179f && pipeElementRotationZ <= 181f) {
                        string[] nextActivePipeNameSplited = route[i + 1].name.Split (new Char[]{'_'});
                        int nextActivePipeX = int.Parse (nextActivePipeNameSplited[1]);
                        if (nextActivePipeX > activePipeX) {
                            activePipeWaterFlowTransform.Rotate (new Vector3 (0f, 0f, 90f));
                            activePipeWaterFlowTransform.localScale = new Vector3 (-1f, 1f, 1f);
                        }
                    } else if (pipeElementRotationZ >= 269f && pipeElementRotationZ <= 271f) {
                        string[] nextActivePipeNameSplited = route[i + 1].name.Split (new Char[]{'_'});
                        int nextActivePipeY = int.Parse (nextActivePipeNameSplited[2]);
                        if (nextActivePipeY > activePipeY) {
                            activePipeWaterFlowTransform.Rotate (new Vector3 (0f, 0f, 90f));
                            activePipeWaterFlowTransform.localScale = new Vector3 (-1f, 1f, 1f);
                        }
                    }
                }
            } else if (route[i].elementType == PipeElement.PipeElementType.STRAIT) {
                // Straight cells are only mirrored on X, never turned. The last cell is mirrored
                // at about 180 degrees.
                if (i == route.Count - 1) {
                    //The last pipe gets its water from the end point below it
                    if (pipeElementRotationZ >= 179f && pipeElementRotationZ <= 181f) {
                        activePipeWaterFlowTransform.localScale = new Vector3 (-1f, 1f, 1f);
                    }
                } else if (pipeElementRotationZ >= -1f && pipeElementRotationZ <= 1f) {
                    string[] nextActivePipeNameSplited = route[i + 1].name.Split (new Char[]{'_'});
                    int nextActivePipeY = int.Parse (nextActivePipeNameSplited[2]);
                    if (nextActivePipeY > activePipeY) {
                        activePipeWaterFlowTransform.localScale = new Vector3 (-1f, 1f, 1f);
                    }
                } else if (pipeElementRotationZ >= 89f && pipeElementRotationZ <= 91f) {
                    string[] nextActivePipeNameSplited = route[i + 1].name.Split (new Char[]{'_'});
                    int nextActivePipeX = int.Parse (nextActivePipeNameSplited[1]);
                    if (nextActivePipeX < activePipeX) {
                        activePipeWaterFlowTransform.localScale = new Vector3 (-1f, 1f, 1f);
                    }
                } else if (pipeElementRotationZ >= 179f && pipeElementRotationZ <= 181f) {
                    string[] nextActivePipeNameSplited = route[i + 1].name.Split (new Char[]{'_'});
                    int nextActivePipeY = int.Parse (nextActivePipeNameSplited[2]);
                    if (nextActivePipeY < activePipeY) {
                        activePipeWaterFlowTransform.localScale = new Vector3 (-1f, 1f, 1f);
                    }
                } else if (pipeElementRotationZ >= 269f && pipeElementRotationZ <= 271f) {
                    string[] nextActivePipeNameSplited = route[i + 1].name.Split (new Char[]{'_'});
                    int nextActivePipeX = int.Parse (nextActivePipeNameSplited[1]);
                    if (nextActivePipeX > activePipeX) {
                        activePipeWaterFlowTransform.localScale = new Vector3 (-1f, 1f, 1f);
                    }
                }
            }
            //After calculating the new route of the pipe we activate the gameobject
            activePipeWaterFlowGameobject.SetActive (true);
            //wait for the next pipe to be activated
            yield return new WaitForSeconds (0.3f);
        }
        //Activates the end water flow animation and wait a fraction of a second.
        endWaterFlowAnimator.enabled = true;
        yield return new WaitForSeconds (1.05f);
        //Activa tht fllower animation
        flowerAnimator.enabled = true;
        //wait 
        yield return new WaitForSeconds (0.2f);
        //And start a count down. When it finishes, end the level
        Invoke ("lastPipeDone", 2f);
    }

    /// <summary>
    /// Called by name through Invoke. It switches both station animators to idle states, then
    /// raises EndLevel if it has subscribers.
    /// </summary>
    private void lastPipeDone() {
        //activate the idle animations for the flow from start and end
        Debug.Log("Level is complete!");
        startWaterFlowAnimator.Play ("idleStartFlow", 0);
        endWaterFlowAnimator.Play ("idleEndFlow", 0);

        if (EndLevel != null) {
            EndLevel();
        }   
    }
    
    /// <summary>
    /// Checks neighbours in the order getNeighbors returns them and stops at the first active pipe
    /// that overlaps lastCollider. Returns null when none does.
    /// </summary>
    PipePathCollision checkCollisions(BoxCollider2D lastCollider, GridPoint[] neighborPositions) {
        foreach (GridPoint p in neighborPositions) {//check all valid sorrounding positions
            PipeElement element = grid[p.x][p.y];
            PipePathCollision collision = element.activePipe.getColision(lastCollider);
            if (collision != null) {
                return collision;
            }
        }
        return null;
    }
}
