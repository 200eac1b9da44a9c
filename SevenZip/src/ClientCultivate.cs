
/// <summary>
/// Lazily created singleton with no config of its own; the base Init and LoadConfig stay empty and
/// GetCultivateVal returns the level unchanged.
/// </summary>
public class ClientCultivate : ClientDataBase {
    private static ClientCultivate instance;

    private ClientCultivate() {
    }

    public static ClientCultivate Ins {
        get {
            if (instance == null) {
                instance = new ClientCultivate();
            }
            return instance;
        }
    }
    
    public int GetCultivateVal(int level) {
       return level;
    }
}

public class ClientCultivateCtrl
{
    public ClientCultivateCtrl() { }
}
