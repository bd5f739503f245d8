/*
 * Holds one event's type with its payload as an untyped object.
 */
using System;

namespace jp.co.teldanex.fiscannerManager.Agent
{
    struct EVENT_DATA
    {
        internal EVENT_TYPE EventType;
        internal Object EventData;
    }
}
