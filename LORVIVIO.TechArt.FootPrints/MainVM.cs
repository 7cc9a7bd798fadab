/*
 * Holds the state the window binds to: the loaded presets, the ranges and numbers that shape the
 * footprints, the path and ground flags with their button labels, and the tab visibility flags.
 * MainWindow fills Presets from the settings file. When a preset is picked, MainWindow overwrites
 * the footprint values here with copies of that preset's values. Each setter stores through the
 * base class's SetProperty, and the double setters round to two decimals first, as DoubleMinMax
 * does for its bounds.
 */
using System;
using LORVIVIO.Editor;
using System.Collections.ObjectModel;

namespace LORVIVIO.TechArt.FootPrints
{
    public class MainVM : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Sets the values used until a preset is picked: for example StrideLength runs from 0.8 to
        /// 1.0 and Random_PrintZ from 0 to 20, while numbers not set here start at zero and flags
        /// at false.
        /// </summary>
        public MainVM()
        {
            PathBtnString = "Set Selection as Path";
            GroundBtnString = "Set Selection as Ground";

            // Starts empty; MainWindow.readXML appends presets, and each preset's id must equal
            // its index here because a menu click looks a preset up by id.
            Presets = new ObservableCollection<FootPrintPreset>();

            Random_PrintZ = new DoubleMinMax(0, 20);
            PrintLength = new DoubleMinMax(0.4, 0.4);
            PrintWidth = new DoubleMinMax(0.2, 0.2);

            StrideWidth = new DoubleMinMax(0.4, 0.4);
            StrideLength = new DoubleMinMax(0.8, 1.0);

            // Spline position and side offset have no preset counterpart, so picking a preset
            // leaves them as set here or by the user.
            SplineSideOffset = new DoubleMinMax(0, 0);
            SplinePos = new DoubleMinMax(0, 100);
            PrintDivisions = new DoubleMinMax(1, 1);
            PrintTaper = new DoubleMinMax(0, 0);


        }

        public ObservableCollection<FootPrintPreset> Presets { get; set; }

        bool _IsPathSet;

        /// <summary>
        /// Paired with PathBtnString, whose label the constructor sets; the flag itself starts
        /// false.
        /// </summary>
        public bool IsPathSet
        {
            get
            {
                return _IsPathSet;
            }
            set
            {
                SetProperty(ref _IsPathSet, value);

            }
        }

        string _PathBtnString;

        public string PathBtnString
        {
            get { return _PathBtnString; }

            set
            {
                SetProperty(ref _PathBtnString, value);

            }
        }

        DoubleMinMax _SplinePos;

        public DoubleMinMax SplinePos
        {
            get { return _SplinePos; }

            set
            {
                SetProperty(ref _SplinePos, value);

            }
        }

        DoubleMinMax _SplineSideOffset;

        public DoubleMinMax SplineSideOffset
        {
            get { return _SplineSideOffset; }

            set
            {
                SetProperty(ref _SplineSideOffset, value);

            }
        }

        DoubleMinMax _StrideLength;

        public DoubleMinMax StrideLength
        {
            get { return _StrideLength; }

            set
            {
                SetProperty(ref _StrideLength, value);

            }
        }

        DoubleMinMax _StrideWidth;

        public DoubleMinMax StrideWidth
        {
            get { return _StrideWidth; }

            set
            {
                SetProperty(ref _StrideWidth, value);

            }
        }

        DoubleMinMax _PrintWidth;
        public DoubleMinMax PrintWidth
        {
            get { return _PrintWidth; }
            set
            {
                SetProperty(ref _PrintWidth, value);
            }
        }

        DoubleMinMax _PrintLength;
        public DoubleMinMax PrintLength
        {
            get { return _PrintLength; }
            set
            {
                SetProperty(ref _PrintLength, value);
            }
        }

        /// <summary>
        /// Copied straight from a preset; the code shown puts no range on it.
        /// </summary>
        int _FeetCountIdx;

        public int FeetCountIdx
        {
            get { return _FeetCountIdx; }
            set
            {
                SetProperty(ref _FeetCountIdx, value);

            }
        }

        double _BackFootOffset;

        public double BackFootOffset
        {
            get
            {
                return _BackFootOffset;
            }

            set
            {
                // Rounds to two decimals before storing, so 0.456 from a preset or the UI is held
                // as 0.46; Math.Round's default sends halves to the even digit, so 0.125 becomes
                // 0.12.
                value = Math.Round(value, 2);
                SetProperty(ref _BackFootOffset, value);

            }
        }

        DoubleMinMax _Random_PrintZ;
        public DoubleMinMax Random_PrintZ
        {
            get { return _Random_PrintZ; }
            set { SetProperty(ref _Random_PrintZ, value); }
        }

        DoubleMinMax _PrintDivisions;
        public DoubleMinMax PrintDivisions
        {
            get { return _PrintDivisions; }
            set { SetProperty(ref _PrintDivisions, value); }
        }

        DoubleMinMax _PrintTaper;
        public DoubleMinMax PrintTaper
        {
            get { return _PrintTaper; }
            set { SetProperty(ref _PrintTaper, value); }
        }

        bool _IsGroundSet;

        public bool IsGroundSet
        {
            get
            {
                return _IsGroundSet;
            }
            set
            {
                SetProperty(ref _IsGroundSet, value);

            }
        }

        string _GroundBtnString;

        public string GroundBtnString
        {
            get { return _GroundBtnString; }

            set
            {
                SetProperty(ref _GroundBtnString, value);

            }
        }

        double _OffsetFromGround;

        public double OffsetFromGround
        {
            get
            {
                return _OffsetFromGround;
            }

            set
            {
                // Rounded like BackFootOffset; no preset sets this value.
                value = Math.Round(value, 2);
                SetProperty(ref _OffsetFromGround, value);

            }
        }


        bool _Vis_Tab_FootPrints;
        public bool Vis_Tab_FootPrints
        {
            get
            {
                return _Vis_Tab_FootPrints;
            }

            set
            {
                SetProperty(ref _Vis_Tab_FootPrints, value);
            }
        }

        bool _Vis_Tab_Projection;

        public bool Vis_Tab_Projection
        {
            get
            {
                return _Vis_Tab_Projection;
            }

            set
            {
                SetProperty(ref _Vis_Tab_Projection, value);
            }
        }
    }
}
