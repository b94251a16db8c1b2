/*
 * Maps one row of ldp_docum_est, keyed by SerieDocto, NroDocto, CodEmitente and NatOperacao, to
 * properties and writes it back with parameterized INSERT, UPDATE and DELETE statements through a
 * DbAcesso instance. Localizar reads the row for the current key into DsDocumEst, and
 * CarregaAtributos copies that row into the properties. Modificar accepts only after a Localizar
 * that returned a row. IncluiDados drives an import: it cuts a fixed-width "Dados" string into
 * fields, deletes when "Operacao" is "D", and otherwise inserts or updates depending on whether
 * Localizar found the key. Public methods return false on failure and leave messages in the shared
 * Erros list, exposed as Erro.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlTypes;
using dba;
using Util;


namespace Tabelas
{
    /// <summary>
    /// One instance holds one document's values; the key properties must be set before calling
    /// Localizar, Excluir or Incluir.
    /// </summary>
    public class DocumEst
    {
        /// <summary>
        /// Reused by every method for the statement it is about to run, so its value only matters
        /// within one call.
        /// </summary>
        string Sql = "";
        DbAcesso dbAcess = new DbAcesso();
        /// <summary>
        /// Result of the last Localizar; Validar("mod") and CarregaAtributos read its first table,
        /// so it links a lookup to a later Modificar.
        /// </summary>
        DataSet DsDocumEst = new DataSet();
        /// <summary>
        /// Cleared at the start of each public operation, so after a false return it holds only the
        /// messages from that call chain.
        /// </summary>
        ArrayList Erros = new ArrayList();
        Funcoes Funcoes = new Funcoes();

        #region Variaveis
        private String _SerieDocto = "";
        private String _NroDocto = "";
        private String _NatOperacao = "";
        private String _CeAtual = "";
        /// <summary>
        /// Unlike the other strings this has no initializer, so it stays null until set or loaded.
        /// </summary>
        private String _CodEstabel;
        private String _Troca = "";
        private String _PO = "";
        private Int32 _CodEmitente = 0;
        private DateTime  _DtTrans;
        Decimal _TotValor = 0;

        #endregion

        #region Incluir

        /// <summary>
        /// Validar("add") first queries for the same key and refuses a duplicate; only then is the
        /// row inserted with all ten columns.
        /// </summary>
        public Boolean Incluir(String Banco)
        {
            Erros.Clear();

            if (!Validar("add", Banco))
                return false;

            Sql = "INSERT INTO ldp_docum_est (SerieDocto,NroDocto,NatOperacao,CodEmitente,CeAtual,DtTrans,TotValor,CodEstabel,Troca,PO) ";
            Sql = Sql + "     VALUES               (@SerieDocto,@NroDocto,@NatOperacao,@CodEmitente,@CeAtual,@DtTrans,@TotValor,@CodEstabel,@Troca,@PO) ";

            dbAcess.addParam("@SerieDocto", this.SerieDocto);
            dbAcess.addParam("@NroDocto", this.NroDocto);
            dbAcess.addParam("@NatOperacao", this.NatOperacao);
            dbAcess.addParam("@CodEmitente", this.CodEmitente);
            dbAcess.addParam("@CeAtual", this.CeAtual);
            dbAcess.addParam("@DtTrans", this.DtTrans);
            dbAcess.addParam("@TotValor", this.TotValor);
            dbAcess.addParam("@CodEstabel", this.CodEstabel);
            dbAcess.addParam("@Troca", this.Troca);
            dbAcess.addParam("@PO", this.PO);

            dbAcess.execQueryUpdate(Sql, Banco);
            // Only the first DbAcesso message is copied, prefixed with the method name.
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("DocumEst.Incluir: " + dbAcess.Erros[0].ToString()); return false;
            }
            return true;
        }

        #endregion

        #region Modificar

        /// <summary>
        /// Updates only the non-key columns; the WHERE clause uses the four key properties as they
        /// are now, so changing a key property selects a different row rather than renaming it.
        /// </summary>
        public Boolean Modificar(String Banco)
        {
            Erros.Clear();

            // Fails when no Localizar has run (the dataset has no table yet) or when the last
            // Localizar returned no row.
            if (!Validar("mod", Banco))
                return false;

            Sql = "UPDATE ldp_docum_est SET " +
                  "CeAtual=@CeAtual,DtTrans=@DtTrans,TotValor=@TotValor,CodEstabel=@CodEstabel,Troca=@Troca,PO=@PO " +
                  " WHERE SerieDocto=@SerieDocto AND NroDocto=@NroDocto " +
                  "   AND CodEmitente=@CodEmitente AND NatOperacao=@NatOperacao";

            dbAcess.addParam("@SerieDocto", this.SerieDocto);
            dbAcess.addParam("@NroDocto", this.NroDocto);
            dbAcess.addParam("@NatOperacao", this.NatOperacao);
            dbAcess.addParam("@CodEmitente", this.CodEmitente);
            dbAcess.addParam("@CeAtual", this.CeAtual);
            dbAcess.addParam("@DtTrans", this.DtTrans);
            dbAcess.addParam("@TotValor", this.TotValor);
            dbAcess.addParam("@CodEstabel", this.CodEstabel);
            dbAcess.addParam("@Troca", this.Troca);
            dbAcess.addParam("@PO", this.PO);

            dbAcess.execQueryUpdate(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("DocumEst.Modificar: " + dbAcess.Erros[0].ToString()); return false;
            }
            return true;
        }

        #endregion

        #region Excluir

        /// <summary>
        /// Validar("del") runs no check, so the DELETE is issued directly; a key with no matching
        /// row is not reported as an error here.
        /// </summary>
        public Boolean Excluir(String Banco)
        {
            Erros.Clear();

            if (!Validar("del", Banco))
                return false;

            Sql = " DELETE FROM ldp_docum_est " +
                  " WHERE SerieDocto=@SerieDocto AND NroDocto=@NroDocto " +
                  "   AND CodEmitente=@CodEmitente AND NatOperacao=@NatOperacao";

            dbAcess.addParam("@SerieDocto", this.SerieDocto);
            dbAcess.addParam("@NroDocto", this.NroDocto);
            dbAcess.addParam("@NatOperacao", this.NatOperacao);
            dbAcess.addParam("@CodEmitente", this.CodEmitente);

            dbAcess.execQueryUpdate(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("DocumEst.Excluir: " + dbAcess.Erros[0].ToString()); return false;
            }
            return true;
        }

        #endregion


        #region Validar

        /// <summary>
        /// Status is "add", "mod" or "del"; any other value, like "del", passes with no check.
        /// </summary>
        private Boolean Validar(String Status, String Banco)
        {
            Erros.Clear();

            // Status mod
            if (Status == "mod")
            {
                // A new DataSet has no tables until execSql has filled it, which is how a missing
                // Localizar is detected.
                if (DsDocumEst.Tables.Count == 0)
                { Erros.Add("DocumEst.Validar: O Metodo Localizar deve ser executado antes do Modificar"); return false; }

                // The check only sees that the last lookup found a row; it does not compare that
                // row's key with the current properties.
                if (DsDocumEst.Tables[0].Rows.Count == 0)
                { Erros.Add("DocumEst.Validar: DocumEst nao encontrado"); return false; }

            }

            //Caso seja inclusao , Verificar se a chave ja foi inserida.
            if (Status == "add")
            {
                DataSet dsPesq = new DataSet();

                #region
                // The key is built into the SQL text; string parts go through Aspas and
                // CodEmitente is an integer, so it is written bare.
                Sql = "SELECT NroDocto FROM ldp_docum_est " +
                      " WHERE SerieDocto='" + Aspas(this.SerieDocto) + "' " +
                      "   AND NroDocto='" + Aspas(this.NroDocto) + "' " +
                      "   AND CodEmitente=" + this.CodEmitente + " " +
                      "   AND NatOperacao='" + Aspas(this.NatOperacao) + "' ";
                #endregion
                dsPesq = dbAcess.execSql(Sql,Banco);
                // Unlike the other methods, all DbAcesso messages are copied here, without a
                // prefix.
                if (dbAcess.Erros.Count > 0)
                { Erros.AddRange(dbAcess.Erros); return false; }

                // Any row with this key blocks the insert.
                if (dsPesq.Tables[0].Rows.Count > 0)
                { Erros.Add("DocumEst.Validar: DocumEst ja cadastrado"); return false; }


            }

            return true;
        }

        #endregion

        #region Localizar

        /// <summary>
        /// Returns false both when the query fails and when no row matches; callers such as
        /// IncluiDados cannot tell the two apart from the result alone.
        /// </summary>
        public Boolean Localizar(String Banco)
        {
            // Clears the previous result's rows before the dataset is replaced by the new query
            // result.
            DsDocumEst.Clear();
            Erros.Clear();


            #region Sql
            Sql = "SELECT * FROM ldp_docum_est " +
                  " WHERE SerieDocto='" + Aspas(this.SerieDocto) + "' " +
                  "   AND NroDocto='" + Aspas(this.NroDocto) + "' " +
                  "   AND CodEmitente=" + this.CodEmitente + " " +
                  "   AND NatOperacao='" + Aspas(this.NatOperacao) + "' ";
            #endregion
            DsDocumEst = dbAcess.execSql(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            { Erros.Add("DocumEst.Localizar: " + dbAcess.Erros[0].ToString()); return false; }


            // On success every property, key included, is overwritten with the values stored in
            // the database.
            if (!CarregaAtributos())
                return false;

            return true;
        }


        #endregion

        /// <summary>
        /// Doubles single quotes so a value fits inside a quoted SQL literal, e.g. D'A becomes
        /// D''A; null becomes an empty string.
        /// </summary>
        private static String Aspas(String valor)
        {
            return valor == null ? "" : valor.Replace("'", "''");
        }

        #region IncluiDados

        /// <summary>
        /// drDados must have a "Dados" column with the fixed-width record and an "Operacao" column;
        /// "D" deletes, any other value inserts or updates.
        /// </summary>
        public Boolean IncluiDados(DataRow drDados, string Banco)
        {
            Boolean Existe = false;

            // Key layout: SerieDocto 0+5, NroDocto 5+16, CodEmitente 21+9 and NatOperacao 30+6.
            // A short record is reported in Erro.
            try
            {
                SerieDocto = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(00, 5));
                NroDocto = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(05, 16));
                CodEmitente = Funcoes.getInt(drDados["Dados"].ToString().Substring(21, 9));
                NatOperacao = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(30, 6));
            }
            catch (Exception e)
            {
                // The error list is reset here because this is the first failure point of the
                // import.
                Erro.Clear();
                Erro.Add("Ext-DocumEst.IncluiDados: " + e.Message.ToString());
                return false;
            }

            // A delete needs only the key, so the rest of the record is not parsed.
            if (drDados["Operacao"].ToString() == "D")
            {
                if (!Excluir(Banco))
                    return false;
                else
                    return true;
            }
            else
            {
                // Any false result, whether no row or a query error, sends the record to the
                // insert path, where Validar checks the key again.
                if (Localizar(Banco))
                    Existe = true;


                // Parsed after Localizar because CarregaAtributos overwrites every property with
                // stored values; parsing first would lose the file's values on an update.
                try
                {
                    // Fields after the key: DtTrans 36+10, CeAtual 46+1, TotValor 47+12,
                    // CodEstabel 59+3, Troca 62+1 and PO 63+12, so Dados needs at least 75
                    // characters.
                    DtTrans = Funcoes.convData(drDados["Dados"].ToString().Substring(36, 10));
                    CeAtual = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(46, 1));
                    TotValor = Funcoes.getDec(drDados["Dados"].ToString().Substring(47, 12));
                    CodEstabel = Funcoes.getString(drDados["Dados"].ToString().Substring(59, 3));
                    Troca = Funcoes.getString(drDados["Dados"].ToString().Substring(62, 1));
                    PO = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(63, 12));
                }
                catch (Exception e)
                {
                    // Erro is not cleared here, so the message is added after any left by
                    // Localizar, such as the not-found message for a new key.
                    Erro.Add("Ext-DocumEst.IncluiDados: " + e.Message.ToString());
                    return false;
                }

                // Incluir and Modificar clear Erros themselves, so a message left by Localizar is
                // gone once they run.
                if (!Existe)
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


            }

            return true;

        }

        #endregion

        #region Propriedades

        public String PO
        {
            get { return _PO; }
            set { _PO = value; }
        }

        public String Troca
        {
            get { return _Troca; }
            set { _Troca = value; }
        }

        public String CodEstabel
        {
            get { return _CodEstabel; }
            set { _CodEstabel = value; }
        }

        public String SerieDocto
        {
            get { return _SerieDocto; }
            set { _SerieDocto=value; }
        }

        public String NroDocto
        {
            get { return _NroDocto; }
            set { _NroDocto = value; }
        }

        public String NatOperacao
        {
            get { return _NatOperacao; }
            set { _NatOperacao=value;}
        }

        public Int32 CodEmitente
        {
            get { return _CodEmitente; }
            set { _CodEmitente=value;}
        }

        public String CeAtual
        {
            get { return _CeAtual; }
            set { _CeAtual=value;}
        }

        public DateTime DtTrans
        {
            get { return _DtTrans; }
            set { _DtTrans=value;}
        }
        
        public Decimal TotValor
        {
            get { return _TotValor; }
            set { _TotValor = value; }
        }

        /// <summary>
        /// The setter replaces the list every method writes to; a caller holding the old list sees
        /// no new messages.
        /// </summary>
        public ArrayList Erro
        {
            get { return Erros;}
            set { Erros=value;}
        }

        #endregion

        #region Carregar Atributos
        /// <summary>
        /// Copies the first row of DsDocumEst into the properties.
        /// </summary>
        Boolean CarregaAtributos()
        {
            // Both an empty dataset and an empty first table give the same message.
            if (DsDocumEst.Tables.Count == 0)
            { Erros.Add("DocumEst.CarregaAtributos: Nenhum registro foi encontrado"); return false; }

            if (DsDocumEst.Tables[0].Rows.Count == 0)
            { Erros.Add("DocumEst.CarregaAtributos: Nenhum registro foi encontrado"); return false; }

            // Only row 0 is read; if a conversion throws partway, the properties set before it
            // keep their new values.
            try
            {
                SerieDocto = Funcoes.getString(DsDocumEst.Tables[0].Rows[0]["SerieDocto"]);
                NroDocto = Funcoes.getString(DsDocumEst.Tables[0].Rows[0]["NroDocto"]);
                NatOperacao = Funcoes.getString(DsDocumEst.Tables[0].Rows[0]["NatOperacao"]);
                CodEmitente = Funcoes.getInt(DsDocumEst.Tables[0].Rows[0]["CodEmitente"]);
                CeAtual = Funcoes.getString(DsDocumEst.Tables[0].Rows[0]["CeAtual"]);
                DtTrans  = Funcoes.convData(DsDocumEst.Tables[0].Rows[0]["DtTrans"]);
                TotValor = Funcoes.getDec(DsDocumEst.Tables[0].Rows[0]["TotValor"]);
                CodEstabel = Funcoes.getString(DsDocumEst.Tables[0].Rows[0]["CodEstabel"]);
                Troca = Funcoes.getString(DsDocumEst.Tables[0].Rows[0]["Troca"]);
                PO = Funcoes.getString(DsDocumEst.Tables[0].Rows[0]["PO"]);
            }
            catch (Exception e)
            {
                 // The exception is turned into a message and false, so callers see a failed
                 // lookup rather than an exception.
                 Erros.Add("DocumEst.CarregaAtributos: " + e.Message); return false;
            }

            return true;

        }
        #endregion


    }
}
