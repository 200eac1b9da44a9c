/*
 * Base for effect objects attached to a monster. Subclasses override ActionOn, Explow and Delete,
 * and Update reads EchoSystem every frame.
 */
using UnityEngine;

public class Effx : MonoBehaviour
{
	public Eff CurrentEff;
    public Echo EchoSystem = new Echo(Echo.THREAD.Single);
    //virtual
    public virtual void ActionOn(Monster SHELL)
    {

    }
    public virtual void Explow()
    {
    }
    public virtual void Delete()
    {
        Destroy(gameObject);
    }
    public virtual void Delete(float delay)
    {
        Destroy(gameObject, delay);
    }
    void Update()
    {
        EchoSystem.Read();    
    }
}
