/*
 * Lazily created singleton holding a public string-to-string map, configData, which starts empty
 * and applies no rules of its own.
 */
using System.Collections.Generic;

public class ClientData {
    private static ClientData instance;
    public Dictionary<string, string> configData = new Dictionary<string, string>();

    private ClientData() {
    }

    public static ClientData Instance {
        get {
            if (instance == null) {
                instance = new ClientData();
            }
            return instance;
        }
    }
}
