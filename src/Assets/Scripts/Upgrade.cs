/*
 * Declares two small enums naming upgrade targets: worker, general and workshop.
 */
using UnityEngine;

public enum BlackType
{
    worker,
    general
}

public enum UpgradeType
{
    worker,
    general,
    workshop
}
