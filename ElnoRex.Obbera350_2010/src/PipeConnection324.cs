namespace ElnoRex.Obbera350_2010
{
    #region class PipeConnection324

    /// <summary>
    /// This class is relevant if there is something connected to the measurement pipeline
    /// </summary>
    internal class PipeConnection324
    {
        #region Values
        /// <summary>
        /// Reads the value.
        /// </summary>
        /// <value>The value.</value>
        public ConnectionToPipeline Value
        {
            get
            {
                ConnectionToPipeline conn = ConnectionToPipeline.NOT_SET;
                if (this.m_bIsGasBubble != null)
                {
                    if (this.m_bIsGasBubble == true)
                    {
                        conn = ConnectionToPipeline.GAS_BUBBLE_CONNECTION;
                    }
                    else if (this.m_bIsTestGasAir == true)
                    {
                        conn = ConnectionToPipeline.TESTGAS;
                    }
                    else
                    {
                        conn = ConnectionToPipeline.AIR_CONNECTION;
                    }
                }
                return conn;
            }
        }

        // I have to store those two bools separated because their "Null" state determines to the user,
        // that no Pipe connector was chosen when starting the measurement
        private bool m_bIsTestGasAir;
        private bool? m_bIsGasBubble = null;

        internal NoFloat TestGas
        {
            set
            {
                m_bIsTestGasAir = value.AssociateText == E_ASSOCIATE_TXT.TESTGAS_AIR;
            }
        }

        internal NoFloat GasBubble
        {
            set
            {
                m_bIsGasBubble = value.AssociateText == E_ASSOCIATE_TXT.YES_VALUE;
            }
        }
        #endregion
    }
    #endregion
}
