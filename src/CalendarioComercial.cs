/*
 * Maintains rows of ldp_calen_coml keyed by EpCodigo, CodEstabel and Data, with TipoDia as the one
 * non-key column. Callers set the properties and then call Incluir, Modificar or Excluir. Each of
 * these first runs Validar, then sends a parameterized statement through the shared dbAcess,
 * copying only the first database error into Erro and returning false. Localizar and Pesquisa run
 * string-built lookups and keep the result in DsCalendarioComercial, which Validar("mod") requires
 * to hold a row, so one of them must run before Modificar. IncluiDados drives all of this from one
 * fixed-width import row, choosing delete, insert or update.
 */
using System;
using System.Data;
using System.Collections;

namespace Tabelas
{
    public class CalendarioComercial
    {
        /// <summary>
        /// Shared by every method and overwritten each time a statement is built; Validar("add")
        /// fills it with its lookup just before Incluir replaces it with the INSERT.
        /// </summary>
        string Sql = "";
        dba.DbAcesso dbAcess = new dba.DbAcesso();
        /// <summary>
        /// Result of the last Localizar or Pesquisa; Validar("mod") and CarregaAtributos read it,
        /// while Incluir and Excluir never touch it.
        /// </summary>
        DataSet DsCalendarioComercial = new DataSet();
        /// <summary>
        /// Each public operation clears it first, so it holds only the messages of the latest call;
        /// Erro exposes this same list and its setter replaces it.
        /// </summary>
        ArrayList Erros = new ArrayList();
        Util.Funcoes Funcoes=new Util.Funcoes();
        #region Propriedades
        private string _CodEstabel = "";
        private int _EpCodigo = 0;
        private int _TipoDia = 0;
        /// <summary>
        /// DateTime.MaxValue marks a date never assigned; no check stops it being sent if an
        /// operation runs before Data is set.
        /// </summary>
        private DateTime _Data = DateTime.MaxValue;

        public string CodEstabel
        {
            get { return _CodEstabel; }
            set { _CodEstabel = value; }
        }
        public int EpCodigo
        {
            get { return _EpCodigo; }
            set { _EpCodigo = value; }
        }
        public int TipoDia
        {
            get { return _TipoDia; }
            set { _TipoDia = value; }
        }
        public DateTime Data
        {
            get { return _Data; }
            set { _Data = value; }
        }
        public ArrayList Erro
        {
            get { return Erros; }
            set { Erros = value; }
        }

        #endregion
        /// <summary>
        /// Returns false with Erro filled when the add check finds the same EpCodigo, CodEstabel
        /// and Data already stored, or when the insert fails; only the first dbAcess error is kept,
        /// prefixed with the method name.
        /// </summary>
        public bool Incluir(string Banco)
        {

            Erros.Clear();
            if (!Validar("add",Banco))
            {
                return false;
            }
            Sql = "INSERT INTO ldp_calen_coml (EpCodigo,CodEstabel,Data,TipoDia) " +
                   "     VALUES              (@EpCodigo,@CodEstabel,@Data,@TipoDia) ";
            // Parameter names must match the @ placeholders in Sql; here values travel as
            // parameters, whereas the lookups splice them into the text.
            dbAcess.addParam("@EpCodigo", EpCodigo);
            dbAcess.addParam("@CodEstabel", CodEstabel);
            dbAcess.addParam("@Data", Data);
            dbAcess.addParam("@TipoDia", TipoDia);
            dbAcess.execQueryUpdate(Sql,Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("CalendarioComercial.Incluir: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Changes only TipoDia of an existing day; the key properties must already name the row,
        /// and Validar rejects the call unless the last Localizar or Pesquisa returned at least one
        /// row.
        /// </summary>
        public bool Modificar(string Banco)
        {

            Erros.Clear();
            if (!Validar("mod",Banco))
            {
                return false;
            }
            // The UPDATE matches on EpCodigo, CodEstabel and Data, the key the add check and
            // Localizar use too.
            Sql = "UPDATE ldp_calen_coml SET TipoDia=@TipoDia " +
                    " WHERE EpCodigo=@EpCodigo AND CodEstabel=@CodEstabel AND Data=@Data ";
            dbAcess.addParam("@EpCodigo", EpCodigo);
            dbAcess.addParam("@CodEstabel", CodEstabel);
            dbAcess.addParam("@Data", Data);
            dbAcess.addParam("@TipoDia", TipoDia);
            dbAcess.execQueryUpdate(Sql,Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("CalendarioComercial.Modificar: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Validar("del") performs no check, and the result depends only on dbAcess.Erros; the code
        /// does not look at how many rows were deleted.
        /// </summary>
        public bool Excluir(string Banco)
        {
            Erros.Clear();
            if (!Validar("del",Banco))
            {
                return false;
            }
            Sql = " DELETE FROM ldp_calen_coml " +
                  " WHERE  EpCodigo=@EpCodigo AND CodEstabel=@CodEstabel AND Data=@Data ";
            dbAcess.addParam("@EpCodigo", EpCodigo);
            dbAcess.addParam("@CodEstabel", CodEstabel);
            dbAcess.addParam("@Data", Data);
            dbAcess.execQueryUpdate(Sql,Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("CalendarioComercial.Excluir: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Status "mod" checks the cached DataSet, "add" queries for a duplicate key, and any other
        /// value such as "del" passes unchecked. Erros is cleared here too, so on failure only this
        /// method's messages remain.
        /// </summary>
        private bool Validar(string Status,string Banco)
        {
            Erros.Clear();
            if (Status == "mod")
            {
                // Tables.Count is 0 while the field still holds the empty DataSet created with the
                // object, meaning no lookup has stored a result.
                if (DsCalendarioComercial.Tables.Count == 0)
                {
                    Erros.Add("CalendarioComercial.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }
                if (DsCalendarioComercial.Tables[0].Rows.Count == 0)
                {
                    Erros.Add("CalendarioComercial.Validar: CalendarioComercial nao encontrado");
                    return false;
                }
            }
            if (Status == "add")
            {
                DataSet DsCalendarioComercialVerifica;
                DsCalendarioComercialVerifica = new DataSet();
                // The key is built into the text: EpCodigo is an int and needs no quotes,
                // CodEstabel goes through TextoSql, and the date text comes from
                // Funcoes.getDataSql.
                Sql = "SELECT EpCodigo FROM ldp_calen_coml " +
                       " WHERE EpCodigo = " + EpCodigo + " AND CodEstabel = '"
                                             + TextoSql(CodEstabel) + "'" +
                                             " AND Data='"+Funcoes.getDataSql(Data)+"' ";
                DsCalendarioComercialVerifica = dbAcess.execSql(Sql,Banco);
                if (dbAcess.Erros.Count > 0)
                {
                    // On a lookup failure all dbAcess messages are copied, whereas the other
                    // methods keep only the first.
                    Erros.AddRange(dbAcess.Erros);
                    return false;
                }
                // Any matching row counts as a duplicate, whatever its TipoDia. Reading Tables[0]
                // relies on execSql returning at least one table whenever it reports no error.
                if(DsCalendarioComercialVerifica.Tables[0].Rows.Count > 0)
                {
                    Erros.Add("CalendarioComercial.Validar: Dia ja cadastrado");
                    return false;
                }

            }
            return true;
        }
        /// <summary>
        /// Like Localizar, this lookup keys the day without TipoDia and fills the DataSet checked by
        /// Validar("mod").
        /// </summary>
        public DataSet Pesquisa(int EpCodigo,string CodEstabel,DateTime Data,string Banco)
        {
            // The arguments shadow the properties of the same names, so the search uses them. No
            // property changes because CarregaAtributos is not called. On error it returns null,
            // leaving the field set to whatever execSql returned.
            Erros.Clear();
            Sql = "SELECT * FROM ldp_calen_coml " +
                   " WHERE EpCodigo = " + EpCodigo + " AND CodEstabel = '"
                                         + TextoSql(CodEstabel) + "' AND Data='"+Funcoes.getDataSql(Data)+"' ";
            DsCalendarioComercial = dbAcess.execSql(Sql,Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("CalendarioComercial.Pesquisar: " + dbAcess.Erros[0].ToString());
                return null;
            }
            return DsCalendarioComercial;
        }
        /// <summary>
        /// Searches by the current key properties; on success CarregaAtributos overwrites all four
        /// properties from the first row found. Returns false both when the query fails and when no
        /// row matches, with the reason in Erro.
        /// </summary>
        public bool Localizar(string Banco)
        {
            DsCalendarioComercial = new DataSet();
            Erros.Clear();
            Sql = "SELECT * FROM ldp_calen_coml " +
                   " WHERE EpCodigo = " + EpCodigo + " AND CodEstabel = '"
                                        + TextoSql(CodEstabel) + "'" +
                                        " AND Data='"+Funcoes.getDataSql(Data)+"' ";
            DsCalendarioComercial = dbAcess.execSql(Sql,Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("CalendarioComercial.Localizar: " + dbAcess.Erros[0].ToString());
                return false;
            }
            if (!CarregaAtributos())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// drDados needs a "Dados" column holding a fixed-width record and an "Operacao" column.
        /// Layout traced from the offsets: chars 0-1 EpCodigo, 3-5 CodEstabel (char 2 is skipped),
        /// 6-13 Data, 14-16 TipoDia. A record shorter than 17 characters makes Substring throw into
        /// the catch.
        /// </summary>
        public bool IncluiDados(DataRow drDados,string Banco)
        {
            Boolean Encontrado = false;
            #region carregaCampos
            // The key and TipoDia are all read before the delete branch, because Excluir needs
            // Data.
            try
            {
                EpCodigo = Funcoes.getInt(drDados["Dados"].ToString().Substring(0,2));
                CodEstabel = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(3,3));
                Data = Funcoes.convData(drDados["Dados"].ToString().Substring(6,8));
                TipoDia = Funcoes.getInt(drDados["Dados"].ToString().Substring(14, 3));
            }
            catch (Exception Ex)
            {
                // Cleared so the Substring or conversion error is the only message returned.
                Erro.Clear();
                Erro.Add("CalendarioComercial.IncluiDados: " + Ex.Message.ToString());
                return false;
            }

            #endregion
            #region Exclui
            // Exact, case-sensitive comparison, so "d" or "D " falls through to insert or update.
            if (drDados["Operacao"].ToString() == "D")
            {
                if (!Excluir(Banco))
                {
                    return false;
                }
                return true;
            }
            #endregion
            #region Localiza
            // Encontrado stays false whenever Localizar returns false, whether no row matched or
            // the query failed; Incluir then runs its own duplicate check.
            if (Localizar(Banco))
            {
                Encontrado = true;
            }
            #endregion
            #region carregaCampos
            // Parsed again because a successful Localizar replaced the properties with the stored
            // row, including the old TipoDia that the update must overwrite.
            try
            {
                EpCodigo = Funcoes.getInt(drDados["Dados"].ToString().Substring(0, 2));
                CodEstabel = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(3, 3));
                Data = Funcoes.convData(drDados["Dados"].ToString().Substring(6, 8));
                TipoDia = Funcoes.getInt(drDados["Dados"].ToString().Substring(14, 3));
            }
            catch (Exception Ex)
            {
                // Unlike the first catch, Erro is not cleared here, so messages left by a failed
                // Localizar stay ahead of this one.
                Erro.Add("CalendarioComercial.IncluiDados: " + Ex.Message.ToString());
                return false;
            }
            #endregion
            
            #region Insert Update
            // Incluir and Modificar each clear Erro first, so Localizar's not-found message does
            // not survive into their results.
            if (!Encontrado)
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
            #endregion

            return true;
        }
        /// <summary>
        /// Copies the first row of the cached result into the properties; extra rows are ignored.
        /// Both empty cases add the same message, which Localizar returns as a not-found failure.
        /// </summary>
        private bool CarregaAtributos()
        {
            if (DsCalendarioComercial.Tables.Count == 0)
            {
                Erros.Add("CalendarioComercial.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
            if (DsCalendarioComercial.Tables[0].Rows.Count == 0)
            {
                Erros.Add("CalendarioComercial.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
            try
            {
                EpCodigo = Funcoes.getInt(DsCalendarioComercial.Tables[0].Rows[0]["EpCodigo"]);
                CodEstabel = Funcoes.getString(DsCalendarioComercial.Tables[0].Rows[0]["CodEstabel"]);
                Data = Funcoes.convData(DsCalendarioComercial.Tables[0].Rows[0]["Data"]);
                TipoDia = Funcoes.getInt(DsCalendarioComercial.Tables[0].Rows[0]["TipoDia"]);
            }
            catch (Exception Ex)
            {
                Erros.Add("CalendarioComercial.CarregaAtributos: " + Ex.Message);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Doubles each single quote so a value fits inside a quoted SQL literal, e.g. O'X becomes
        /// O''X. A null stays null, and string concatenation then inserts nothing, so the literal
        /// becomes ''.
        /// </summary>
        private static string TextoSql(string Valor)
        {
            if (Valor == null)
            {
                return null;
            }
            return Valor.Replace("'", "''");
        }

    }
}
