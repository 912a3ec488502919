// Stand-in for Unity's navigation agent (UnityEngine.AI): no navmesh; each frame the agent
// moves its object straight toward the destination at speed units a second.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination;
        bool hasDestination;

        public void SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
        }

        void Update()
        {
            if (hasDestination) transform.position = Vector3.MoveTowards(transform.position, destination, speed * Time.deltaTime);
        }
    }
}
