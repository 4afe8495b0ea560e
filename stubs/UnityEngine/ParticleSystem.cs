// Part of the plain stand-in for the Unity engine.
namespace UnityEngine
{
    // The modules are views that write through to the system, as Unity's are.
    public sealed class ParticleSystem : Component
    {
        [SerializeField] private Color _startColor = Color.white;
        [SerializeField] private int _maxParticles = 1000;
        [SerializeField] private float _rateOverTime = 10f;
        [SerializeField] private Vector3 _shapeScale = Vector3.one;

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public ShapeModule shape => new ShapeModule(this);

        public struct MainModule
        {
            private readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system)
            {
                _system = system;
            }

            public MinMaxGradient startColor
            {
                get => _system._startColor;
                // Only the single color is stored, since this stub has none of Unity's gradient
                // modes.
                set => _system._startColor = value.color;
            }

            public int maxParticles
            {
                get => _system._maxParticles;
                set => _system._maxParticles = value;
            }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem _system;

            internal EmissionModule(ParticleSystem system)
            {
                _system = system;
            }

            public MinMaxCurve rateOverTime
            {
                get => _system._rateOverTime;
                // Only the constant is stored, since this stub has none of Unity's curve or
                // random-between-values modes.
                set => _system._rateOverTime = value.constant;
            }
        }

        public struct ShapeModule
        {
            private readonly ParticleSystem _system;

            internal ShapeModule(ParticleSystem system)
            {
                _system = system;
            }

            public Vector3 scale
            {
                get => _system._shapeScale;
                set => _system._shapeScale = value;
            }
        }

        public struct MinMaxCurve
        {
            public MinMaxCurve(float constant)
            {
                this.constant = constant;
            }

            public float constant { get; set; }

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MinMaxGradient
        {
            public MinMaxGradient(Color color)
            {
                this.color = color;
            }

            public Color color { get; }

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
    }
}
