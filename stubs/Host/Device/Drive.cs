// Stand-in for the drive: a small tree of parameters whose values can be read, written and sampled.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using ArchitectureLayer.Architecture;
using DD.SysDev.Architecture;
using GUILibraryInterfaces.Oscilloscope;
using ParametersManager;
using ParametersManager.Descriptors.DataTypes;
using ParametersManager.Descriptors.DataTypes.Enums;
using ParametersManager.Descriptors.DataTypes.Mixed;
using ParametersManager.Valorizations.Parameters;
using ParametersManager.Valorizations.Representation;

namespace DD.SysDev.Device
{
    /// <summary>
    /// A motor drive: settable control values, and a speed, current, torque and status that follow them over time.
    /// </summary>
    public class Drive : IDeviceBrick, IParameterStore, IScopeSignalSource
    {
        private const string Speed = "Motor/Speed";
        private const string Current = "Motor/Current";
        private const string Torque = "Motor/Torque";
        private const string SpeedReference = "Control/SpeedReference";
        private const string AccelerationRamp = "Control/AccelerationRamp";
        private const string OperatingMode = "Control/OperatingMode";
        private const string StatusWord = "Status/StatusWord";
        private const string DCBusVoltage = "Status/DCBusVoltage";
        private const string Temperature = "Status/Temperature";
        private const string SerialNumber = "Info/SerialNumber";

        private const long ModeStop = 0;
        private const long ModeJog = 2;
        private const double JogSpeed = 100.0;

        private readonly object sync = new object();
        private readonly Stopwatch clock = Stopwatch.StartNew();
        private readonly List<IParameter> parameters = new List<IParameter>();
        private readonly Dictionary<string, DeviceParameter> byPath = new Dictionary<string, DeviceParameter>();
        private readonly Dictionary<string, long> stored = new Dictionary<string, long>();
        private readonly Dictionary<string, Func<double, double>> signals = new Dictionary<string, Func<double, double>>();

        // The speed ramps from rampStartSpeed (at rampStartTime) towards the target at the acceleration ramp's rate.
        private double rampStartTime;
        private double rampStartSpeed;

        public Drive(IKernel kernel, string name)
        {
            Kernel = kernel;
            Name = name;

            Add("Motor", "Speed", "Actual motor speed", new Int32Type(), NumberFormat.Scaled(0.1, 1), "rpm", -300000, 300000, false, 0);
            Add("Motor", "Current", "Motor current", new Int16Type(), NumberFormat.Scaled(0.01, 2), "A", -10000, 10000, false, 0);
            Add("Motor", "Torque", "Motor torque", new Int16Type(), NumberFormat.Scaled(0.1, 1), "Nm", -1000, 1000, false, 0);
            Add("Control", "SpeedReference", "Speed the motor is driven to", new Int32Type(), NumberFormat.Scaled(0.1, 1), "rpm", -30000, 30000, true, 15000);
            Add("Control", "AccelerationRamp", "Time to accelerate by 1000 rpm", new UInt16Type(), NumberFormat.Scaled(1, 0), "ms", 10, 10000, true, 500);
            Add("Control", "OperatingMode", "Stop, run at the reference or jog", new EnumType<ushort>("Stop", "Run", "Jog"), NumberFormat.Scaled(1, 0), "", 0, 2, true, 1);
            Add("Status", "StatusWord", "Bit 0 ready, 1 running, 2 jogging, 3 at reference, 8 heartbeat", new RegisterDataTypeTemplate<ushort>(), NumberFormat.Hex(4), "", 0, ushort.MaxValue, false, 0);
            Add("Status", "DCBusVoltage", "DC bus voltage", new Int16Type(), NumberFormat.Scaled(0.1, 1), "V", 0, 10000, false, 0);
            Add("Status", "Temperature", "Heat sink temperature", new Int16Type(), NumberFormat.Scaled(0.1, 1), "°C", -400, 1500, false, 0);
            Dictionary<long, string> serialNames = new Dictionary<long, string> { { 0, "Not set" } };
            Add("Info", "SerialNumber", "Serial number of the drive", new MixedType<uint>(serialNames), NumberFormat.Scaled(1, 0), "", 0, uint.MaxValue, true, 20231107);

            signals.Add(Speed, SpeedAt);
            signals.Add(Current, t => IsStopped() ? 0.15 : 2.0 + 1.5 * Math.Sin(2 * Math.PI * 1.0 * t));
            signals.Add(Torque, t => IsStopped() ? 0.0 : 10.0 * (t / 4.0 - Math.Floor(t / 4.0)));
            signals.Add(StatusWord, StatusAt);
            signals.Add(DCBusVoltage, t => 560.0 + 4.0 * Math.Sin(2 * Math.PI * 3.0 * t));
            signals.Add(Temperature, t => 40.0 + 5.0 * Math.Sin(2 * Math.PI * t / 60.0));
        }

        /// <summary>
        /// Raised with the path of a parameter after it was written.
        /// </summary>
        public event Action<string> ValueChanged;

        public string Name { get; private set; }

        public IKernel Kernel { get; private set; }

        /// <summary>
        /// All parameters, in group order.
        /// </summary>
        public IList<IParameter> Parameters
        {
            get { return parameters; }
        }

        /// <summary>
        /// The parameter at "Group/Name"; null if none.
        /// </summary>
        public IParameter GetParameter(string path)
        {
            DeviceParameter parameter;
            return path != null && byPath.TryGetValue(path, out parameter) ? parameter : null;
        }

        /// <summary>
        /// The physical value now (raw value times scale; an enum's code).
        /// </summary>
        public double ReadNumeric(string path)
        {
            DeviceParameter parameter = Find(path);
            return parameter.Format.ToPhysical(RawNow(parameter));
        }

        /// <summary>
        /// The raw value now, an integer as text.
        /// </summary>
        public string ReadRaw(string path)
        {
            return RawNow(Find(path)).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes a raw integer value into a settable parameter and raises ValueChanged.
        /// </summary>
        public void WriteRaw(string path, string raw)
        {
            DeviceParameter parameter = Find(path);
            if (!parameter.IsWritable)
            {
                throw new InvalidOperationException(path + " cannot be written.");
            }
            long value;
            if (!long.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                throw new FormatException("'" + raw + "' is not a raw value of " + path + ".");
            }
            if (value < parameter.RawMinimum || value > parameter.RawMaximum)
            {
                throw new ArgumentOutOfRangeException("raw", raw, "Out of the range of " + path + ".");
            }

            lock (sync)
            {
                if (path == SpeedReference || path == OperatingMode || path == AccelerationRamp)
                {
                    double now = Now();
                    rampStartSpeed = SpeedAt(now);
                    rampStartTime = now;
                }
                stored[path] = value;
            }

            Action<string> handler = ValueChanged;
            if (handler != null)
            {
                handler(path);
            }
        }

        private void Add(string group, string name, string description, IDataType dataType, NumberFormat format, string unit,
            long rawMinimum, long rawMaximum, bool isWritable, long initialRaw)
        {
            DeviceParameter parameter = new DeviceParameter(this, group, name, description, dataType, format, unit, rawMinimum, rawMaximum, isWritable);
            parameters.Add(parameter);
            byPath.Add(parameter.Path, parameter);
            stored.Add(parameter.Path, initialRaw);
        }

        private DeviceParameter Find(string path)
        {
            DeviceParameter parameter;
            if (path == null || !byPath.TryGetValue(path, out parameter))
            {
                throw new ArgumentException("The drive has no parameter '" + path + "'.", "path");
            }
            return parameter;
        }

        private long RawNow(DeviceParameter parameter)
        {
            lock (sync)
            {
                Func<double, double> signal;
                if (!signals.TryGetValue(parameter.Path, out signal))
                {
                    return stored[parameter.Path];
                }
                long raw = parameter.Format.ToRaw(signal(Now()));
                return Math.Max(parameter.RawMinimum, Math.Min(parameter.RawMaximum, raw));
            }
        }

        private double Now()
        {
            return clock.Elapsed.TotalSeconds;
        }

        private bool IsStopped()
        {
            return stored[OperatingMode] == ModeStop;
        }

        private double TargetSpeed()
        {
            long mode = stored[OperatingMode];
            if (mode == ModeStop)
            {
                return 0.0;
            }
            return mode == ModeJog ? JogSpeed : stored[SpeedReference] * 0.1;
        }

        /// <summary>
        /// Ramps to the target speed at 1000 rpm per acceleration-ramp time, with a small ripple while turning.
        /// </summary>
        private double SpeedAt(double t)
        {
            double target = TargetSpeed();
            double rate = 1000.0 / (stored[AccelerationRamp] / 1000.0);
            double reachable = rate * Math.Max(0.0, t - rampStartTime);
            double difference = target - rampStartSpeed;
            double speed = Math.Abs(difference) <= reachable ? target : rampStartSpeed + Math.Sign(difference) * reachable;
            return speed + 0.02 * speed * Math.Sin(2 * Math.PI * 0.5 * t);
        }

        private double StatusAt(double t)
        {
            long mode = stored[OperatingMode];
            double target = TargetSpeed();
            double speed = SpeedAt(t);
            int status = 0x0001;
            if (mode != ModeStop)
            {
                status |= 0x0002;
            }
            if (mode == ModeJog)
            {
                status |= 0x0004;
            }
            if (Math.Abs(speed - target) <= Math.Max(1.0, 0.03 * Math.Abs(target)))
            {
                status |= 0x0008;
            }
            if (((long)(t * 2.0)) % 2 == 1)
            {
                status |= 0x0100;
            }
            return status;
        }
    }
}
