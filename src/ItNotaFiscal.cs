/*
 * Maps one row of table ldp_it_nota_fiscal, keyed by CodEstabel, NrNotaFis, Serie, NrSeqFat and
 * ItCodigo, onto properties, and inserts, updates, deletes or reads that row through DbAcess.
 * Localizar fills DsItNotaFiscal and copies its first row into the properties through
 * CarregaAtributos. Modificar depends on that data set, so Localizar must run before it.
 * IncluiDados drives the other methods from a fixed-width text record: it parses the key, deletes
 * on operation "D", and otherwise looks the row up, updating it if found or inserting it if not.
 * Each public operation signals failure by returning false and leaving messages in Erros, exposed
 * as Erro.
 */
using dba;
using System;
using System.Collections;
using System.Data;

namespace Tabelas
{
    public class ItNotaFiscal
    {
        /// <summary>
        /// Holds the SQL text of the latest statement; each method overwrites it before running, so
        /// it carries nothing between calls.
        /// </summary>
        private string Sql = "";
        /// <summary>
        /// One DbAcess serves all operations; each method checks its Erros right after a call to
        /// decide success or failure.
        /// </summary>
        private DbAcesso dbAcess = new DbAcesso();
        /// <summary>
        /// Result of the last Localizar. It starts with no tables, which Validar("mod") reads as
        /// Localizar never having run.
        /// </summary>
        private DataSet DsItNotaFiscal = new DataSet();
        /// <summary>
        /// Cleared at the start of each public operation, so after a single call it holds only that
        /// call's messages.
        /// </summary>
        private ArrayList Erros = new ArrayList();
        private Util.Funcoes Funcoes = new Util.Funcoes();

        private string _CodEstabel = "";
        private string _NrNotaFis = "";
        private string _Serie = "";
        private string _ItCodigo = "";
        private string _NrPedcli = "";
        private string _NatOperacao = "";
        private int _NrSeqFat = 0;
        private decimal _VlMercLiq = 0;
        private decimal _QtFaturada = 0;
        private decimal _VlPreuni = 0;
        private decimal _VlTotItem = 0;
        private decimal _PesoLiqFat = 0;
        private decimal _VlPretab = 0;
        private decimal _ICMS = 0;
        private decimal _PercRedIpi = 0;
        private decimal _PercRedIss = 0;
        private decimal _PIS = 0;
        private decimal _COFINS = 0;

        /// <summary>
        /// Inserts the current property values as a new row, binding all 18 columns as parameters,
        /// after Validar confirms that no row has the same five-part key. On failure it returns
        /// false with the first DbAcess error, prefixed by the method name.
        /// </summary>
        public bool Incluir(string Banco)
        {
            Erros.Clear();

            if (!Validar("add", Banco)) { return false; }

            Sql = "INSERT INTO ldp_it_nota_fiscal (CodEstabel,NrNotaFis,Serie,ItCodigo,NrPedcli,NatOperacao,NrSeqFat," +
                                 "VlMercLiq,QtFaturada,VlPreuni,VlTotItem,PesoLiqFat,VlPretab," +
                                 "ICMS,PercRedIpi,PercRedIss,PIS,COFINS) " +
                     "     VALUES " +
                               "(@CodEstabel,@NrNotaFis,@Serie,@ItCodigo,@NrPedcli,@NatOperacao,@NrSeqFat," +
                                 "@VlMercLiq,@QtFaturada,@VlPreuni,@VlTotItem,@PesoLiqFat,@VlPretab," +
                                 "@ICMS,@PercRedIpi,@PercRedIss,@PIS,@COFINS) ";

            dbAcess.addParam("@CodEstabel", this.CodEstabel);
            dbAcess.addParam("@NrNotaFis", this.NrNotaFis);
            dbAcess.addParam("@Serie", this.Serie);
            dbAcess.addParam("@ItCodigo", this.ItCodigo);
            dbAcess.addParam("@NrPedcli", this.NrPedcli);
            dbAcess.addParam("@NatOperacao", this.NatOperacao);
            dbAcess.addParam("@NrSeqFat", this.NrSeqFat);
            dbAcess.addParam("@VlMercLiq", this.VlMercLiq);
            dbAcess.addParam("@QtFaturada", this.QtFaturada);
            dbAcess.addParam("@VlPreuni", this.VlPreuni);
            dbAcess.addParam("@VlTotItem", this.VlTotItem);
            dbAcess.addParam("@PesoLiqFat", this.PesoLiqFat);
            dbAcess.addParam("@VlPretab", this.VlPretab);
            dbAcess.addParam("@ICMS", this.ICMS);
            dbAcess.addParam("@PercRedIpi", this.PercRedIpi);
            dbAcess.addParam("@PercRedIss", this.PercRedIss);
            dbAcess.addParam("@PIS", this.PIS);
            dbAcess.addParam("@COFINS", this.COFINS);

            dbAcess.execQueryUpdate(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("ItNotaFiscal.Incluir: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rewrites every non-key column of the row that matches the five key properties. Validar
        /// only checks that the last Localizar returned a row and does not compare that row's key
        /// with the current properties, so the WHERE clause uses whatever key is set now.
        /// </summary>
        public bool Modificar(string Banco)
        {
            Erros.Clear();

            if (!Validar("mod", Banco)) { return false; }

            // Key columns appear only in the WHERE clause, so this method cannot change a row's
            // key.
            Sql = "UPDATE ldp_it_nota_fiscal SET NrPedcli=@NrPedcli,NatOperacao=@NatOperacao,VlMercLiq=@VlMercLiq," +
                              "QtFaturada=@QtFaturada,VlPreuni=@VlPreuni,VlTotItem=@VlTotItem," +
                              "PesoLiqFat=@PesoLiqFat,VlPretab=@VlPretab,ICMS=@ICMS," +
                              "PercRedIpi=@PercRedIpi,PercRedIss=@PercRedIss,PIS=@PIS,COFINS=@COFINS " +
                 "WHERE CodEstabel=@CodEstabel AND NrNotaFis=@NrNotaFis AND Serie=@Serie " +
                   "AND NrSeqFat=@NrSeqFat AND ItCodigo=@ItCodigo ";

            dbAcess.addParam("@CodEstabel", this.CodEstabel);
            dbAcess.addParam("@NrNotaFis", this.NrNotaFis);
            dbAcess.addParam("@Serie", this.Serie);
            dbAcess.addParam("@ItCodigo", this.ItCodigo);
            dbAcess.addParam("@NrPedcli", this.NrPedcli);
            dbAcess.addParam("@NatOperacao", this.NatOperacao);
            dbAcess.addParam("@NrSeqFat", this.NrSeqFat);
            dbAcess.addParam("@VlMercLiq", this.VlMercLiq);
            dbAcess.addParam("@QtFaturada", this.QtFaturada);
            dbAcess.addParam("@VlPreuni", this.VlPreuni);
            dbAcess.addParam("@VlTotItem", this.VlTotItem);
            dbAcess.addParam("@PesoLiqFat", this.PesoLiqFat);
            dbAcess.addParam("@VlPretab", this.VlPretab);
            dbAcess.addParam("@ICMS", this.ICMS);
            dbAcess.addParam("@PercRedIpi", this.PercRedIpi);
            dbAcess.addParam("@PercRedIss", this.PercRedIss);
            dbAcess.addParam("@PIS", this.PIS);
            dbAcess.addParam("@COFINS", this.COFINS);

            dbAcess.execQueryUpdate(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("ItNotaFiscal.Modificar: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes by the five-part key. Validar("del") does nothing beyond clearing Erros, so a
        /// key that matches no row still returns true unless DbAcess reports an error.
        /// </summary>
        public bool Excluir(string Banco)
        {
            Erros.Clear();

            if (!Validar("del", Banco)) { return false; }

            Sql = "DELETE FROM ldp_it_nota_fiscal " +
                 "WHERE CodEstabel=@CodEstabel AND NrNotaFis=@NrNotaFis AND Serie=@Serie " +
                   "AND NrSeqFat=@NrSeqFat AND ItCodigo=@ItCodigo ";

            // Only the key parameters are bound because the DELETE references no other column.
            dbAcess.addParam("@CodEstabel", this.CodEstabel);
            dbAcess.addParam("@NrNotaFis", this.NrNotaFis);
            dbAcess.addParam("@Serie", this.Serie);
            dbAcess.addParam("@ItCodigo", this.ItCodigo);
            dbAcess.addParam("@NrSeqFat", this.NrSeqFat);

            dbAcess.execQueryUpdate(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("ItNotaFiscal.Excluir: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks preconditions by Status. "mod" needs a Localizar result with at least one row,
        /// "add" needs the key to be absent from the database, and any other value, such as "del",
        /// passes.
        /// </summary>
        private Boolean Validar(string Status, string Banco)
        {
            Erros.Clear();
            DataSet Ds = new DataSet();

            if (Status == "mod")
            {
                if (this.DsItNotaFiscal.Tables.Count == 0)
                {
                    Erros.Add("ItNotaFiscal.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }
                if (this.DsItNotaFiscal.Tables[0].Rows.Count == 0)
                {
                    Erros.Add("ItNotaFiscal.Validar: ItNotaFiscal nao encontrado");
                    return false;
                }
            }

            if (Status == "add")
            {
                Ds = new DataSet();
                this.Sql = "SELECT NrNotaFis FROM ldp_it_nota_fiscal " +
                          "WHERE CodEstabel='" + Aspas(this.CodEstabel) + "' " +
                            "AND NrNotaFis='" + Aspas(this.NrNotaFis) + "' " +
                            "AND Serie='" + Aspas(this.Serie) + "' " +
                            "AND NrSeqFat=" + this.NrSeqFat.ToString() + " " +
                            "AND ItCodigo='" + Aspas(this.ItCodigo) + "' ";

                // A lookup error copies every DbAcess message into Erros, rather than only the
                // first one as the other methods do.
                Ds = dbAcess.execSql(Sql, Banco);
                if (dbAcess.Erros.Count > 0)
                {
                    Erros.AddRange(dbAcess.Erros);
                    return false;
                }
                // Any returned row means the key is already taken, so the insert is refused
                // instead of creating a duplicate.
                if (Ds.Tables[0].Rows.Count > 0)
                {
                    Erros.Add("ItNotaFiscal.Validar: ItNotaFiscal ja cadastrado");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reads the row that matches the current key into DsItNotaFiscal and copies it into all
        /// properties. A miss makes CarregaAtributos return false, and IncluiDados reads that false
        /// as "the row is new".
        /// </summary>
        public bool Localizar(string Banco)
        {
            this.DsItNotaFiscal.Clear();
            Erros.Clear();

            // Values are concatenated into the SQL text after Aspas doubles their single quotes.
            // NrSeqFat is an int and goes in unquoted.
            this.Sql = "SELECT * FROM ldp_it_nota_fiscal " +
                 "WHERE CodEstabel='" + Aspas(this.CodEstabel) + "' " +
                   "AND NrNotaFis='" + Aspas(this.NrNotaFis) + "' " +
                   "AND Serie='" + Aspas(this.Serie) + "' " +
                   "AND NrSeqFat=" + this.NrSeqFat.ToString() + " " +
                   "AND ItCodigo='" + Aspas(this.ItCodigo) + "' ";

            DsItNotaFiscal = dbAcess.execSql(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("ItNotaFiscal.Localizar: " + dbAcess.Erros[0].ToString());
                return false;
            }

            if (!CarregaAtributos())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its SQL string literal; for example,
        /// D'Agua becomes D''Agua. A null becomes an empty string, so a null key field matches ''.
        /// </summary>
        private string Aspas(string Valor)
        {
            if (Valor == null) { return ""; }
            return Valor.Replace("'", "''");
        }

        /// <summary>
        /// Applies one import row. drDados["Dados"] is a fixed-width text record and
        /// drDados["Operacao"] chooses the action: "D" deletes and any other value inserts or
        /// updates. The fields after the key end at position 161, so a full non-delete record needs
        /// 162 characters.
        /// </summary>
        public bool IncluiDados(DataRow drDados, string Banco)
        {
            bool Alterando = false;
            

            // The key takes the first 34 characters: CodEstabel 0–2, NrNotaFis 3–18, Serie 19–23,
            // NrSeqFat 24–27 and ItCodigo 28–33. A shorter record is reported in Erro.
            try
            {
                this.CodEstabel = Funcoes.getStringArquivo((drDados["Dados"].ToString()).Substring(0, 3));
                this.NrNotaFis = Funcoes.getStringArquivo((drDados["Dados"].ToString()).Substring(3, 16));
                this.Serie = Funcoes.getStringArquivo((drDados["Dados"].ToString()).Substring(19, 5));
            
                // Positions 24–27 hold NrSeqFat as text, which getInt converts.
                this.NrSeqFat = Funcoes.getInt((drDados["Dados"].ToString()).Substring(24, 4));
                this.ItCodigo = Funcoes.getStringArquivo((drDados["Dados"].ToString()).Substring(28, 6));
            }
            catch (Exception ex)
            {
                // Erro is the Erros list itself, so this drops any messages left from earlier
                // calls before recording the parse failure.
                Erro.Clear();
                Erro.Add("Ext-ItNotaFiscal.IncluiDados: " + ex.Message.ToString());
                return false;
            }

            // A delete needs only the key, so the remaining fields are never parsed for it and a
            // short record is enough.
            if (drDados["Operacao"].ToString() == "D")
            {
                // Apagar a linha...
                if (!Excluir(Banco))
                {
                    return false;
                }
                else
                    return true;
            }


            // Alterando sub...
            if (Localizar(Banco))
            {
                // A found row means update. Localizar has also loaded every property from the
                // database, and the parsing below overwrites all the non-key ones.
                Alterando = true;
            }

            try
            {
                
                // Fields follow the key back to back. NrPedcli takes 34–45 and NatOperacao 46–51,
                // then come eleven decimal fields of 10 characters each from 52 to 161 in the
                // order shown, so COFINS takes 152–161. ICMS comes after PercRedIss here, which
                // differs from the column order in the SQL.
                this.NrPedcli = Funcoes.getStringArquivo((drDados["Dados"].ToString()).Substring(34, 12));
                this.NatOperacao = Funcoes.getStringArquivo((drDados["Dados"].ToString()).Substring(46, 6));
                this.VlMercLiq = Funcoes.getDec((drDados["Dados"].ToString()).Substring(52, 10));
                this.QtFaturada = Funcoes.getDec((drDados["Dados"].ToString()).Substring(62, 10));
                this.VlPreuni = Funcoes.getDec((drDados["Dados"].ToString()).Substring(72, 10));
                this.VlTotItem = Funcoes.getDec((drDados["Dados"].ToString()).Substring(82, 10));
                this.PesoLiqFat = Funcoes.getDec((drDados["Dados"].ToString()).Substring(92, 10));
                this.VlPretab = Funcoes.getDec((drDados["Dados"].ToString()).Substring(102, 10));
                this.PercRedIpi = Funcoes.getDec((drDados["Dados"].ToString()).Substring(112, 10));
                this.PercRedIss = Funcoes.getDec((drDados["Dados"].ToString()).Substring(122, 10));
                this.ICMS = Funcoes.getDec((drDados["Dados"].ToString()).Substring(132, 10));
                this.PIS = Funcoes.getDec((drDados["Dados"].ToString()).Substring(142, 10));
                this.COFINS = Funcoes.getDec((drDados["Dados"].ToString()).Substring(152, 10));
            }
            catch (Exception ex)
            {
                // Unlike the key catch, this one does not clear Erro first, so a "Nenhum registro"
                // message from a Localizar miss stays alongside the parse error.
                Erro.Add("Ext-ItNotaFiscal.IncluiDados: " + ex.Message.ToString());
                return false;
            }

            // Incluir and Modificar each clear Erros, so after this point Erro holds only the
            // outcome of the write.
            if (!Alterando)
            {
                if (!Incluir(Banco))
                {
                    return false;
                }
            }
            else
            {
                if (!Modificar(Banco))
                {
                    return false;
                }
            }

            return true;
        }
        public string CodEstabel { get { return _CodEstabel; } set { _CodEstabel = value; } }
        public string NrNotaFis { get { return _NrNotaFis; } set { _NrNotaFis = value; } }
        public string Serie { get { return _Serie; } set { _Serie = value; } }
        public string ItCodigo { get { return _ItCodigo; } set { _ItCodigo = value; } }
        public string NrPedcli { get { return _NrPedcli; } set { _NrPedcli = value; } }
        public string NatOperacao { get { return _NatOperacao; } set { _NatOperacao = value; } }
        public int NrSeqFat { get { return _NrSeqFat; } set { _NrSeqFat = value; } }
        public decimal VlMercLiq { get { return _VlMercLiq; } set { _VlMercLiq = value; } }
        public decimal QtFaturada { get { return _QtFaturada; } set { _QtFaturada = value; } }
        public decimal VlPreuni { get { return _VlPreuni; } set { _VlPreuni = value; } }
        public decimal VlTotItem { get { return _VlTotItem; } set { _VlTotItem = value; } }
        public decimal PesoLiqFat { get { return _PesoLiqFat; } set { _PesoLiqFat = value; } }
        public decimal VlPretab { get { return _VlPretab; } set { _VlPretab = value; } }
        public decimal ICMS { get { return _ICMS; } set { _ICMS = value; } }
        public decimal PercRedIpi { get { return _PercRedIpi; } set { _PercRedIpi = value; } }
        public decimal PercRedIss { get { return _PercRedIss; } set { _PercRedIss = value; } }
        public decimal PIS { get { return _PIS; } set { _PIS = value; } }
        public decimal COFINS { get { return _COFINS; } set { _COFINS = value; } }
        /// <summary>
        /// Exposes the same list that the methods write to; assigning it replaces the list used by
        /// later calls.
        /// </summary>
        public ArrayList Erro { get { return this.Erros; } set { this.Erros = value; } }

        /// <summary>
        /// Copies the first row of DsItNotaFiscal into the properties, including the key columns.
        /// Only row 0 is read, which fits a query on the full key. A data set with no table and one
        /// with no rows give the same message.
        /// </summary>
        private Boolean CarregaAtributos()
        {
            if (this.DsItNotaFiscal.Tables.Count == 0)
            {
                Erros.Add("ItNotaFiscal.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
            if (this.DsItNotaFiscal.Tables[0].Rows.Count == 0)
            {
                Erros.Add("ItNotaFiscal.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }

            // Any exception while reading a column, such as a column missing from the result,
            // becomes a message and a false return. Properties set before the failing column keep
            // their new values.
            try
            {
                this.CodEstabel = Funcoes.getString(this.DsItNotaFiscal.Tables[0].Rows[0]["CodEstabel"]);
                this.NrNotaFis = Funcoes.getString(this.DsItNotaFiscal.Tables[0].Rows[0]["NrNotaFis"]);
                this.Serie = Funcoes.getString(this.DsItNotaFiscal.Tables[0].Rows[0]["Serie"]);
                this.ItCodigo = Funcoes.getString(this.DsItNotaFiscal.Tables[0].Rows[0]["ItCodigo"]);
                this.NrPedcli = Funcoes.getString(this.DsItNotaFiscal.Tables[0].Rows[0]["NrPedcli"]);
                this.NatOperacao = Funcoes.getString(this.DsItNotaFiscal.Tables[0].Rows[0]["NatOperacao"]);
                this.NrSeqFat = Funcoes.getInt(this.DsItNotaFiscal.Tables[0].Rows[0]["NrSeqFat"]);
                this.VlMercLiq = Funcoes.getDec(this.DsItNotaFiscal.Tables[0].Rows[0]["VlMercLiq"]);
                this.QtFaturada = Funcoes.getDec(this.DsItNotaFiscal.Tables[0].Rows[0]["QtFaturada"]);
                this.VlPreuni = Funcoes.getDec(this.DsItNotaFiscal.Tables[0].Rows[0]["VlPreuni"]);
                this.VlTotItem = Funcoes.getDec(this.DsItNotaFiscal.Tables[0].Rows[0]["VlTotItem"]);
                this.PesoLiqFat = Funcoes.getDec(this.DsItNotaFiscal.Tables[0].Rows[0]["PesoLiqFat"]);
                this.VlPretab = Funcoes.getDec(this.DsItNotaFiscal.Tables[0].Rows[0]["VlPretab"]);
                this.ICMS = Funcoes.getDec(this.DsItNotaFiscal.Tables[0].Rows[0]["ICMS"]);
                this.PercRedIpi = Funcoes.getDec(this.DsItNotaFiscal.Tables[0].Rows[0]["PercRedIpi"]);
                this.PercRedIss = Funcoes.getDec(this.DsItNotaFiscal.Tables[0].Rows[0]["PercRedIss"]);
                this.PIS = Funcoes.getDec(this.DsItNotaFiscal.Tables[0].Rows[0]["PIS"]);
                this.COFINS = Funcoes.getDec(this.DsItNotaFiscal.Tables[0].Rows[0]["COFINS"]);
            }
            catch (Exception ex)
            {
                Erros.Add("ItNotaFiscal.CarregaAtributos: " + ex.Message);
                return false;
            }
            return true;
        }
    }
}
