/*
 * Social networks the game can target; None means no network.
 */
using UnityEngine;


public enum SocialNetworks
{
    None,
    Facebook,
    Vkontakte,
    Twitter
}
