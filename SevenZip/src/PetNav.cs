/*
 * Moves a pet across the NavMesh so that it follows FollowTarget, stopping NavDir units short of
 * it. SetAndAddAgent has to run before Update reads agent, because that call snaps the pet onto
 * the NavMesh, adds the NavMeshAgent and gives it fixed settings. Start puts Idle and Run on
 * animation layer 1. Each frame, Update then picks Idle or Run from the remaining path distance
 * and retargets the agent.
 */
using UnityEngine;

public class PetNav : MonoBehaviour
{
    public GameObject FollowTarget;
    NavMeshAgent agent;
    Animation anim;
    string loadAnimation = "load_Idle";

    public float NavDir = 10f;

    void OnDestroy()
    {
        FollowTarget = null;
        agent = null;
        anim = null;
    }

    void Start()
    {
        anim = gameObject.GetComponentInChildren<Animation>();

        AnimationSetup();
    }

    public void SetAndAddAgent(Vector3 postion)
    {
        Vector3 pos = postion;
        NavMeshHit navMeshHit;

        // Searches up to 500 units around the given point, using area mask 1 so only the first
        // NavMesh area counts.
        if (NavMesh.SamplePosition(pos, out navMeshHit, 500, 1))
        {
            transform.position = navMeshHit.position;
            agent = gameObject.AddComponent<NavMeshAgent>();
            SetMeshAgentProperty(agent);
        }
        else
        {
            Debug.LogError("ADD navmeshagent error!!!!");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (agent.remainingDistance == 0)
        {
            if (anim["Idle"] != null)
                anim.CrossFade("Idle", .2f, PlayMode.StopAll);
        }
        else if (anim["Run"] != null)
            anim.CrossFade("Run");

        // For example, with the target at (0,0,0), the pet at (30,0,0) and NavDir 10, the
        // destination is (10,0,0), which is 10 units from the target on the pet's side.
        Vector3 pos = FollowTarget.transform.position - (FollowTarget.transform.position - transform.position).normalized * NavDir;

        agent.SetDestination(pos);
    }

    void UpdateAnimationBlend()
    {
        float runTime = 0.4f;
        float threshold = 0.01f;

        Vector3 velocity = new Vector3(agent.velocity.x, 0, agent.velocity.z);
        float speed = velocity.magnitude;
        // Run plays at normal speed when the flat speed is 0.4 and scales linearly from there, so
        // a speed of 0.8 plays it twice as fast.
        anim["Run"].speed = speed / runTime;

        if (speed > threshold) {
            anim.CrossFade("Run");
        } else {
            anim.CrossFade("Idle", 0.1f, PlayMode.StopAll);
        }
    }

    // 播放 idle动作
    private void AnimationSetup()
    {
        anim["Idle"].layer = 1;
        anim["Run"].layer = 1;

        // Syncs the layer-1 clips so that blending between Idle and Run keeps them in step.
        anim.SyncLayer(1);
        anim.CrossFade("Idle", 0.1f, PlayMode.StopAll);
    }

    private void SetMeshAgentProperty(NavMeshAgent meshAgent)
    {
        meshAgent.radius = 5;
        meshAgent.speed = 50;
        meshAgent.acceleration = 100;
        meshAgent.angularSpeed = 1000;
        meshAgent.autoTraverseOffMeshLink = false;
        meshAgent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
        meshAgent.walkableMask = 1;
    }
}
