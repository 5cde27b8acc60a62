/*
 * Pairs a zone identifier with its zone type; the constructor sets both fields.
 */
using System;
using UnityEngine;

public class ADCVideoZone {
    
    public ADCVideoZoneType zoneType;
    public String zoneId = String.Empty;
    
    public ADCVideoZone (string newZoneId, ADCVideoZoneType newVideoZoneType) {
        zoneId = newZoneId;
        zoneType = newVideoZoneType;
    }
}
