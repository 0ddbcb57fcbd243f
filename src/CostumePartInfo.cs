/*
 * Holds the display data of one costume part, built from a costume config row or copied from
 * another instance.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class CostumePartInfo
{
    public int cfgID;
    public bool isUnlocked;
    public COSTUME_PART_TYPE costumeType;
    public COSTUME_PART_PREVIEW_TYPE previewType;
    public int[] jobs;

    public CostumePartInfo(MConfig.conf_costume conf)
    {
        this.cfgID = conf.id;
        costumeType = (COSTUME_PART_TYPE)conf.part;
        // Both skin parts share the SKIN preview; every other part number is cast straight to the
        // preview type.
        if (costumeType == COSTUME_PART_TYPE.HEAD_SKIN || costumeType == COSTUME_PART_TYPE.BODY_SKIN)
        {
            previewType = COSTUME_PART_PREVIEW_TYPE.SKIN;
        }
        else
        {
            previewType = (COSTUME_PART_PREVIEW_TYPE)conf.part;
        }
        jobs = conf.job.ToArray();
    }

    public CostumePartInfo()
    {
    }

    /// <summary>
    /// Copies every field except isUnlocked, which keeps its current value; jobs gets a new array
    /// rather than sharing the source's.
    /// </summary>
    public void SetData(CostumePartInfo info)
    {
        this.cfgID = info.cfgID;
        this.costumeType = info.costumeType;
        this.previewType = info.previewType;
        jobs = info.jobs.ToArray();
    }
}
