/*
 * Maps one row of ldp_Movimento, keyed by the integers EpCodigo and SeqUni, to properties and
 * writes it back with parameterized INSERT, UPDATE and DELETE statements through a DbAcesso
 * instance. Localizar reads the row for the current key into DsMovimento, and CarregaAtributos
 * copies it into the properties. Modificar accepts only after a Localizar that returned a row.
 * IncluiDados turns a fixed-width "Dados" record into a delete, insert or update, choosing insert
 * or update by whether Localizar found the key. Public methods report failure by returning false,
 * with messages in the shared Erros list exposed as Erro.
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
    /// One instance holds one movement; EpCodigo and SeqUni must be set before Localizar, Excluir
    /// or Incluir.
    /// </summary>
    public class Movimento
    {
        /// <summary>
        /// Reused for each statement; its value is meaningful only during one call.
        /// </summary>
        string Sql = "";
        DbAcesso dbAcess = new DbAcesso();
        /// <summary>
        /// Last Localizar result; read by Validar("mod") and CarregaAtributos.
        /// </summary>
        DataSet DsMovimento = new DataSet();
        /// <summary>
        /// Cleared at the start of each public operation, so after a false return it holds that
        /// call chain's messages.
        /// </summary>
        ArrayList Erros = new ArrayList();
        Funcoes Funcoes = new Funcoes();
        
        #region Variaveis

        private Int32 _EpCodigo = 0;
        private Int32 _TipoLacto = 0;
        private Int32 _Transacao = 0;
        private Int32 _SeqUni = 0;
        private String _CtCodigo = "";
        private String _ScCodigo = "";
        private String _CodEstabel = "";
        private String _Referencia = "";
        private String _Serie = "";
        private DateTime _Data;
        Decimal _Valor = 0;

        #endregion

        #region Incluir

        /// <summary>
        /// Validar("add") looks up the EpCodigo and SeqUni pair first and refuses a duplicate; then
        /// all eleven columns are inserted.
        /// </summary>
        public Boolean Incluir(String Banco)
        {
            Erros.Clear();

            if (!Validar("add", Banco))
                return false;

            Sql = "INSERT INTO ldp_Movimento (SeqUni,EpCodigo,TipoLacto,Transacao,CtCodigo,ScCodigo,Referencia,Serie,CodEstabel,Data,Valor) ";
            Sql = Sql + "     VALUES               (@SeqUni,@EpCodigo,@TipoLacto,@Transacao,@CtCodigo,@ScCodigo,@Referencia,@Serie,@CodEstabel,@Data,@Valor) ";

            dbAcess.addParam("@EpCodigo", this.EpCodigo);
            dbAcess.addParam("@SeqUni", this.SeqUni);
            dbAcess.addParam("@TipoLacto", this.TipoLacto);
            dbAcess.addParam("@Transacao", this.Transacao);
            dbAcess.addParam("@CtCodigo", this.CtCodigo);
            dbAcess.addParam("@ScCodigo", this.ScCodigo);
            dbAcess.addParam("@Referencia", this.Referencia);
            dbAcess.addParam("@Serie", this.Serie);
            dbAcess.addParam("@CodEstabel", this.CodEstabel);
            dbAcess.addParam("@Data", this.Data);
            dbAcess.addParam("@Valor", this.Valor);

            dbAcess.execQueryUpdate(Sql, Banco);
            // Only the first DbAcesso message is copied, prefixed with the method name.
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("Movimento.Incluir: " + dbAcess.Erros[0].ToString()); return false;
            }
            return true;
        }

        #endregion

        #region Modificar

        /// <summary>
        /// The SET list covers every column except the two key columns; the WHERE clause uses the
        /// current EpCodigo and SeqUni.
        /// </summary>
        public Boolean Modificar(String Banco)
        {
            Erros.Clear();

            // Fails when no Localizar has run or the last one returned no row.
            if (!Validar("mod", Banco))
                return false;


            Sql = "UPDATE ldp_Movimento SET CtCodigo=@CtCodigo,ScCodigo=@ScCodigo,Data=@Data,TipoLacto=@TipoLacto,Referencia=@Referencia, ";
            Sql = Sql + "                        Serie=@Serie,Transacao=@Transacao,CodEstabel=@CodEstabel,Valor=@Valor ";
            Sql = Sql + " WHERE EpCodigo=@EpCodigo AND SeqUni=@SeqUni ";


            dbAcess.addParam("@EpCodigo", this.EpCodigo);
            dbAcess.addParam("@SeqUni", this.SeqUni);
            dbAcess.addParam("@TipoLacto", this.TipoLacto);
            dbAcess.addParam("@Transacao", this.Transacao);
            dbAcess.addParam("@CtCodigo", this.CtCodigo);
            dbAcess.addParam("@ScCodigo", this.ScCodigo);
            dbAcess.addParam("@Referencia", this.Referencia);
            dbAcess.addParam("@Serie", this.Serie);
            dbAcess.addParam("@CodEstabel", this.CodEstabel);
            dbAcess.addParam("@Data", this.Data);
            dbAcess.addParam("@Valor", this.Valor);

            dbAcess.execQueryUpdate(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("Movimento.Modificar: " + dbAcess.Erros[0].ToString()); return false;
            }
            return true;
        }

        #endregion

        #region Excluir

        /// <summary>
        /// Validar("del") runs no check, so the DELETE runs directly and a missing row is not
        /// reported.
        /// </summary>
        public Boolean Excluir(String Banco)
        {
            Erros.Clear();

            if (!Validar("del", Banco))
                return false;

            Sql = " DELETE FROM ldp_Movimento " +
                  " WHERE EpCodigo=@EpCodigo AND SeqUni=@SeqUni ";

            dbAcess.addParam("@EpCodigo", this.EpCodigo);
            dbAcess.addParam("@SeqUni", this.SeqUni);

            dbAcess.execQueryUpdate(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("Movimento.Excluir: " + dbAcess.Erros[0].ToString()); return false;
            }
            return true;
        }

        #endregion


        #region Validar

        /// <summary>
        /// Only "mod" and "add" trigger checks; any other Status returns true.
        /// </summary>
        private Boolean Validar(String Status, String Banco)
        {
            Erros.Clear();

            // Status mod
            if (Status == "mod")
            {
                // A new DataSet has no tables until a query fills it, which is how a missing
                // Localizar is detected.
                if (DsMovimento.Tables.Count == 0)
                { Erros.Add("Movimento.Validar: O Metodo Localizar deve ser executado antes do Modificar"); return false; }

                // Only the existence of a row from the last lookup is checked, not that it matches
                // the current key.
                if (DsMovimento.Tables[0].Rows.Count == 0)
                { Erros.Add("Movimento.Validar: Movimento nao encontrado"); return false; }

            }

            //Caso seja inclusao , Verificar se a chave ja foi inserida.
            if (Status == "add")
            {
                DataSet dsPesq = new DataSet();

                #region
                // Both key parts are integers, so they are concatenated into the SQL without
                // quoting.
                Sql = "SELECT EpCodigo FROM ldp_Movimento " +
                      " WHERE EpCodigo=" + this.EpCodigo+
                      "    AND SeqUni=" + this.SeqUni+ " ";
                #endregion
                dsPesq = dbAcess.execSql(Sql,Banco);
                // All DbAcesso messages are copied here, without a prefix.
                if (dbAcess.Erros.Count > 0)
                { Erros.AddRange(dbAcess.Erros); return false; }

                if (dsPesq.Tables[0].Rows.Count > 0)
                { Erros.Add("Movimento.Validar: Movimento ja cadastrado"); return false; }


            }

            return true;
        }

        #endregion

        #region Localizar

        /// <summary>
        /// Returns false both on a query error and when no row matches.
        /// </summary>
        public Boolean Localizar(String Banco)
        {
            // Clears the previous result's rows before the dataset is replaced.
            DsMovimento.Clear();
            Erros.Clear();


            #region Sql
            Sql = "SELECT * FROM ldp_Movimento " +
                  " WHERE EpCodigo="+ this.EpCodigo+
                  "    AND SeqUni="+ this.SeqUni + " ";
            #endregion
            DsMovimento = dbAcess.execSql(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            { Erros.Add("Movimento.Localizar: " + dbAcess.Erros[0].ToString()); return false; }


            // On success every property, EpCodigo and SeqUni included, takes the stored value.
            if (!CarregaAtributos())
                return false;

            return true;
        }


        #endregion


        #region IncluiDados

        /// <summary>
        /// drDados needs "Dados" (fixed-width record) and "Operacao" columns; "D" deletes, any
        /// other value inserts or updates.
        /// </summary>
        public Boolean IncluiDados(DataRow drDados,string Banco)
        {
            Boolean Existe = false;

            // Key layout: EpCodigo at offsets 0–8 and SeqUni at 9–17, 9 characters each. A Dados
            // shorter than 18 characters is reported in Erro.
            try
            {
                EpCodigo = Funcoes.getInt(drDados["Dados"].ToString().Substring(00, 9));
                SeqUni = Funcoes.getInt(drDados["Dados"].ToString().Substring(09, 9));
            }
            catch (Exception e)
            {
                // First failure point of the import, so earlier messages are discarded.
                Erro.Clear();
                Erro.Add("Movimento.IncluiDados: " + e.Message.ToString());
                return false;
            }

            // A delete uses only the key, so the remaining fields are not parsed.
            if (drDados["Operacao"].ToString() == "D")
            {
                if (!Excluir(Banco))
                    return false;
                else
                    return true;
            }
            else
            {
                // Any false from Localizar, not only a missing row, leads to the insert path,
                // where Validar checks the key again.
                if (Localizar(Banco))
                    Existe = true;


                // Must follow Localizar, since CarregaAtributos replaces every property with the
                // stored values and would otherwise undo the parsed ones.
                try
                {
                    // Layout after the key: CtCodigo 18+8, ScCodigo 26+8, Data 34+10, TipoLacto
                    // 44+9, Referencia 53+10, Serie 63+5, Transacao 68+1, Valor 69+12 and
                    // CodEstabel 81+3, so Dados needs at least 84 characters.
                    CtCodigo = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(18, 8));
                    ScCodigo = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(26, 8));
                    Data = Funcoes.convData(drDados["Dados"].ToString().Substring(34, 10));
                    TipoLacto = Funcoes.getInt(drDados["Dados"].ToString().Substring(44, 9));
                    Referencia = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(53, 10));
                    Serie = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(63, 5));
                    Transacao = Funcoes.getInt(drDados["Dados"].ToString().Substring(68, 1));
                    Valor = Funcoes.getDec(drDados["Dados"].ToString().Substring(69, 12));
                    CodEstabel = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(81, 3));
                }
                catch (Exception e)
                {
                    // Not preceded by a Clear, so it follows any message Localizar left, such as
                    // the not-found message for a new key.
                    Erro.Add("Movimento.IncluiDados: " + e.Message.ToString());
                    return false;
                }

                // Incluir and Modificar clear Erros on entry, removing Localizar's not-found
                // message on the normal insert path.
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

        public Int32 EpCodigo
        {
            get { return _EpCodigo; }
            set { _EpCodigo = value; }
        }

        public Int32 TipoLacto
        {
            get { return _TipoLacto; }
            set { _TipoLacto = value; }
        }

        public Int32 Transacao
        {
            get { return _Transacao; }
            set { _Transacao = value; }
        }

        public Int32 SeqUni
        {
            get { return _SeqUni; }
            set { _SeqUni = value; }
        }

        public String CtCodigo
        {
            get { return _CtCodigo; }
            set { _CtCodigo = value; }
        }


        public String ScCodigo
        {
            get { return _ScCodigo; }
            set { _ScCodigo = value; }
        }

        public String Referencia
        {
            get { return _Referencia; }
            set { _Referencia = value; }
        }
        
        public String Serie
        {
            get { return _Serie; }
            set { _Serie = value; }
        }

        public String CodEstabel
        {
            get { return _CodEstabel; }
            set { _CodEstabel = value; }
        }

        public DateTime Data
        {
            get { return _Data; }
            set { _Data=value; }
        }
        
        public Decimal Valor
        {
            get { return _Valor; }
            set { _Valor = value; }
        }

        /// <summary>
        /// The setter swaps the list that every method writes to; a caller holding the old
        /// reference sees no later messages.
        /// </summary>
        public ArrayList Erro
        {
            get { return Erros;}
            set { Erros=value;}
        }

        #endregion

        #region Carregar Atributos
        Boolean CarregaAtributos()
        {
            // An empty dataset and an empty first table give the same message.
            if (DsMovimento.Tables.Count == 0)
            { Erros.Add("Movimento.CarregaAtributos: Nenhum registro foi encontrado"); return false; }

            if (DsMovimento.Tables[0].Rows.Count == 0)
            { Erros.Add("Movimento.CarregaAtributos: Nenhum registro foi encontrado"); return false; }

            // Only the first row is read; if a conversion throws midway, fields assigned before it
            // keep their new values.
            try
            {
                EpCodigo = Funcoes.getInt(DsMovimento.Tables[0].Rows[0]["EpCodigo"]);
                TipoLacto = Funcoes.getInt(DsMovimento.Tables[0].Rows[0]["TipoLacto"]);
                Transacao = Funcoes.getInt(DsMovimento.Tables[0].Rows[0]["Transacao"]);
                SeqUni = Funcoes.getInt(DsMovimento.Tables[0].Rows[0]["SeqUni"]);
                CtCodigo = Funcoes.getString(DsMovimento.Tables[0].Rows[0]["CtCodigo"]);
                ScCodigo = Funcoes.getString(DsMovimento.Tables[0].Rows[0]["ScCodigo"]);
                Referencia = Funcoes.getString(DsMovimento.Tables[0].Rows[0]["Referencia"]);
                Serie = Funcoes.getString(DsMovimento.Tables[0].Rows[0]["Serie"]);
                CodEstabel = Funcoes.getString(DsMovimento.Tables[0].Rows[0]["CodEstabel"]);
                Data = Funcoes.convData(DsMovimento.Tables[0].Rows[0]["Data"]);
                Valor = Funcoes.getDec(DsMovimento.Tables[0].Rows[0]["Valor"]);

            }
            catch (Exception e)
            {
                // The exception becomes a message and a false return.
                Erros.Add("Movimento.CarregaAtributos: " + e.Message); return false;
            }

            return true;

        }
        #endregion


    }
}
