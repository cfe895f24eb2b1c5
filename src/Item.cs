/// <summary>
/// Plain data record for one item: a numeric ID, a name, a description, a sprite resource path and
/// an audio clip path.
/// </summary>
public class Item {
    public Item() {
        // An ID of -1 marks an item built without data.
        ID = -1;
    }

    public Item(int id, string name, string description, string sprite, string AudioClipPath) {
        ID = id;
        Name = name;
        Description = description;
        Sprite = sprite;
        this.AudioClipPath = AudioClipPath;
    }

    public int ID { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public string Sprite { get; set; }
    public string AudioClipPath { get; set; }
}
