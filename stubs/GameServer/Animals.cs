// The stand-in for the game's servers: the farm animals of the 3D world. The animals of
// animals.json (beside the --files folder) are sent to each client that joins the world as a
// one-pose path (WcAnimalPos.animalMoving); the first client that reports an animal found
// (foundAnimal) becomes its master, and the finder and every client in the world hear who the
// master is (control); the master's
// paths (animalMoving) are kept as the animal's last pose and passed to the others; a master that
// releases an animal (releaseAnimal) gives up its control.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    private class Animal
    {
        public int ModelId;
        public string ModelName;
        public JArray Pose;
        public int Master = -1;
    }

    /// <summary>The animals file; by default animals.json beside the --files folder.</summary>
    public string AnimalsFile;

    private Dictionary<int, Animal> animals;

    private Dictionary<int, Animal> Animals
    {
        get
        {
            if (animals == null)
            {
                animals = new Dictionary<int, Animal>();
                string file = AnimalsFile ?? Path.Combine(FilesDir ?? ".", "..", "animals.json");
                if (File.Exists(file))
                {
                    foreach (JObject a in JArray.Parse(File.ReadAllText(file)))
                    {
                        animals[(int)a["model_id"]] = new Animal { ModelId = (int)a["model_id"], ModelName = (string)a["model_name"], Pose = (JArray)a["pos"] };
                    }
                }
            }
            return animals;
        }
    }

    private void SendAnimals(Client client)
    {
        var list = new JArray();
        lock (worldUsers)
        {
            foreach (var animal in Animals.Values)
            {
                list.Add(new JObject { { "model_id", animal.ModelId }, { "model_name", animal.ModelName }, { "pos_list", new JArray { animal.Pose.DeepClone() } } });
            }
        }
        if (list.Count > 0)
        {
            Send(client, new JObject { { "cmd", "WcAnimalPos.animalMoving" }, { "list", list } });
        }
    }

    private void HandleAnimals(Client client, string cmd, JObject message)
    {
        WorldUser user;
        KeyValuePair<Client, WorldUser>[] others;
        Animal animal;
        lock (worldUsers)
        {
            if (!worldUsers.TryGetValue(client, out user))
            {
                return;
            }
            others = OthersInWorld(client);
            switch (cmd)
            {
                case "WcAnimalPos.foundAnimal":
                    if (!Animals.TryGetValue((int?)message["model_id"] ?? 0, out animal))
                    {
                        return;
                    }
                    if (animal.Master == -1)
                    {
                        animal.Master = user.UserId;
                    }
                    break;
                case "WcAnimalPos.releaseAnimal":
                    if (Animals.TryGetValue((int?)message["model_id"] ?? 0, out animal) && animal.Master == user.UserId)
                    {
                        animal.Master = -1;
                    }
                    return;
                case "WcAnimalPos.animalMoving":
                    var list = message["list"] as JArray;
                    if (list == null)
                    {
                        return;
                    }
                    foreach (JObject path in list)
                    {
                        var poses = path["pos_list"] as JArray;
                        if (Animals.TryGetValue((int?)path["model_id"] ?? 0, out animal) && animal.Master == user.UserId && poses != null && poses.Count > 0)
                        {
                            animal.Pose = (JArray)poses[poses.Count - 1];
                        }
                    }
                    foreach (var other in others)
                    {
                        Send(other.Key, new JObject { { "cmd", cmd }, { "list", list } });
                    }
                    return;
                default:
                    return;
            }
        }
        var control = new JObject { { "cmd", "WcAnimalPos.control" }, { "model_id", animal.ModelId }, { "user_id", animal.Master } };
        Send(client, control);
        foreach (var other in others)
        {
            Send(other.Key, control);
        }
    }
}
