/*
 * Data holder for one listed game, with its image path, name and store link.
 */
using UnityEngine;

public class MoreGameDetails
{
    public string imagePath { get; set; }

    public string gameName { get; set; }

    public string storeLink { get; set; }


}
