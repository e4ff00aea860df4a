/*
 * Holds two serializable records for the placement of a road piece. SingleRoadIndex tags all
 * thirteen of its values with CsvColumn and exposes the P, A and S triples as the Pos, Rot and
 * Scale vectors. Its GetStr writes those values back as one comma-separated line in their declared
 * order. SingleRoadIndexRD keeps a similar set as public fields, with ID2 typed as CoinListID and
 * Others as an int.
 */
using UnityEngine;

using System.Xml.Serialization;
using System;

    [Serializable]
    public class SingleRoadIndex
    {
        [CsvColumn]
        public ROAD_ROW_TYPE RowName { get; set; }
        [CsvColumn]
        public int ID1 { get; set; }
        [CsvColumn]
        public int ID2 { get; set; }
        [CsvColumn]
        public float PX { get; set; }
        [CsvColumn]
        public float PY { get; set; }
        [CsvColumn]
        public float PZ { get; set; }
        [CsvColumn]
        public string Others { get; set; }
        [CsvColumn]
        public float AX { get; set; }
        [CsvColumn]
        public float AY { get; set; }
        [CsvColumn]
        public float AZ { get; set; }
        /// <summary>
        /// SX, SY and SZ start at -99 rather than 0, so a record whose scale is never set returns
        /// (-99, -99, -99) from Scale.
        /// </summary>
        private float _sx = -99;
        [CsvColumn]
        public float SX
        {
            set { _sx = value; }
            get { return _sx; }
        }
        private float _sy = -99;
        [CsvColumn]
        public float SY
        {
            set { _sy = value; }
            get { return _sy; }
        }

        private float _sz = -99;
        [CsvColumn]
        public float SZ
        {
            set { _sz = value; }
            get { return _sz; }
        }

        public Vector3 Pos { get { return new Vector3(PX, PY, PZ); } }
        public Vector3 Rot { get { return new Vector3(AX, AY, AZ); } }
        public Vector3 Scale  { get { return new Vector3(SX,SY,SZ); } }
        /// <summary>
        /// RowName is written as its integer value, for example 3, not as its name.
        /// </summary>
        public string GetStr() {
            return (int)RowName + "," + ID1 + "," + ID2 + "," + PX + "," + PY + "," + PZ + "," + Others + "," + AX + "," + AY + "," + AZ + "," + SX + "," + SY + "," + SZ;
        }
    }

    [Serializable]
    public class SingleRoadIndexRD//以日志形式打印RoadDetail
    {
        public int ID1;
        public CoinListID ID2;
        public float PX;
        public float PY;
        public float PZ;
        public int Others;//以四维表示:   第一位:是否反转 , 第二位：是否左右   ,第三位:是否颠倒   ,  第四位:是否引入分支
    }
