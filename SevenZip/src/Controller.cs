//声效管理
public class Controller : HxSingleMono<Controller>
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
	
    }
}
