/*
 * Maintains ldp_conta_contab rows identified by the three-part key CtCodigo, ScCodigo and
 * EpCodigo, with Titulo, ContaContabil and Estado as data. Incluir, Modificar and Excluir each
 * clear Erro, pass Validar, and send a parameterized statement through dbAcess, keeping only its
 * first error. Localizar fills DsContaContab and the properties from the first matching row.
 * Validar("mod") requires that set to hold a row, so Localizar must run before Modificar.
 * IncluiDados applies one fixed-width import record, deleting on Operacao "D" and otherwise
 * inserting or updating depending on whether Localizar found the key.
 */
using System;
using System.Data;
using System.Collections;

namespace Tabelas
{
    public class ContaContab
    {
        /// <summary>
        /// Overwritten by each method that builds a statement, including Validar("add") just before
        /// Incluir builds its INSERT.
        /// </summary>
        string Sql = "";
        dba.DbAcesso dbAcess = new dba.DbAcesso();
        /// <summary>
        /// Holds the last Localizar result; Validar("mod") and CarregaAtributos read it, and no
        /// other member writes it.
        /// </summary>
        DataSet DsContaContab = new DataSet();
        /// <summary>
        /// Cleared at the start of each public operation; Erro returns this same list.
        /// </summary>
        ArrayList Erros = new ArrayList();
        Util.Funcoes Funcoes=new Util.Funcoes();
        #region Propriedades
        private string _CtCodigo = "";
        private string _Titulo = "";
        private string _ScCodigo = "";
        private string _ContaContabil = "";
        private int _EpCodigo = 0;
        private int _Estado = 0;

        public string ScCodigo
        {
            get { return _ScCodigo; }
            set { _ScCodigo = value; }
        }
        public string ContaContabil
        {
            get { return _ContaContabil; }
            set { _ContaContabil = value; }
        }
        public int EpCodigo
        {
            get { return _EpCodigo; }
            set { _EpCodigo = value; }
        }
        public int Estado
        {
            get { return _Estado; }
            set { _Estado = value; }
        }
        
        public string CtCodigo
        {
          get { return _CtCodigo; }
          set { _CtCodigo = value; }
        }
        public string Titulo
        {
          get { return _Titulo; }
          set { _Titulo = value; }
        }
        public ArrayList Erro
        {
            get { return Erros; }
            set { Erros = value; }
        }

        #endregion
        /// <summary>
        /// All six properties are inserted. The add check rejects the call, with "ContaContab ja
        /// cadastrado" in Erro, when the same three-part key already exists.
        /// </summary>
        public bool Incluir(string Banco)
        {

            Erros.Clear();
            if (!Validar("add",Banco))
            {
                return false;
            }
            Sql = "INSERT INTO ldp_conta_contab (CtCodigo,Titulo,ScCodigo,ContaContabil,Estado,EpCodigo) " +
                   "     VALUES                  (@CtCodigo,@Titulo,@ScCodigo,@ContaContabil,@Estado,@EpCodigo) ";
            dbAcess.addParam("@CtCodigo", CtCodigo);
            dbAcess.addParam("@Titulo", Titulo);
            dbAcess.addParam("@ScCodigo", ScCodigo);
            dbAcess.addParam("@ContaContabil", ContaContabil);
            dbAcess.addParam("@Estado", Estado);
            dbAcess.addParam("@EpCodigo", EpCodigo);
            dbAcess.execQueryUpdate(Sql,Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("ContaContab.Incluir: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// The key columns stay in the WHERE clause and only Titulo, ContaContabil and Estado are
        /// written, so this method cannot change a row's key.
        /// </summary>
        public bool Modificar(string Banco)
        {

            Erros.Clear();
            if (!Validar("mod",Banco))
            {
                return false;
            }
            Sql = "UPDATE ldp_conta_contab SET Titulo=@Titulo,ContaContabil=@ContaContabil,Estado=@Estado " +
                    " WHERE CtCodigo=@CtCodigo AND ScCodigo=@ScCodigo AND EpCodigo=@EpCodigo ";
            dbAcess.addParam("@CtCodigo", CtCodigo);
            dbAcess.addParam("@Titulo", Titulo);
            dbAcess.addParam("@ScCodigo", ScCodigo);
            dbAcess.addParam("@ContaContabil", ContaContabil);
            dbAcess.addParam("@Estado", Estado);
            dbAcess.addParam("@EpCodigo", EpCodigo);
            dbAcess.execQueryUpdate(Sql,Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("ContaContab.Modificar: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Uses all three key parts. The "del" validation checks nothing, and success depends only
        /// on dbAcess.Erros, not on rows affected.
        /// </summary>
        public bool Excluir(string Banco)
        {
            Erros.Clear();
            if (!Validar("del",Banco))
            {
                return false;
            }
            Sql = " DELETE FROM ldp_conta_contab " +
                  " WHERE CtCodigo=@CtCodigo AND ScCodigo=@ScCodigo AND EpCodigo=@EpCodigo ";
            dbAcess.addParam("@CtCodigo", CtCodigo);
            dbAcess.addParam("@ScCodigo", ScCodigo);
            dbAcess.addParam("@EpCodigo", EpCodigo);
            dbAcess.execQueryUpdate(Sql,Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("ContaContab.Excluir: " + dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }
        /// <summary>
        /// "mod" demands a row from the last Localizar, "add" looks up the three-part key, and any
        /// other status is accepted unchecked. Erros is cleared here too.
        /// </summary>
        private bool Validar(string Status,string Banco)
        {
            Erros.Clear();
            if (Status == "mod")
            {
                if (DsContaContab.Tables.Count == 0)
                {
                    Erros.Add("ContaContab.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }
                if (DsContaContab.Tables[0].Rows.Count == 0)
                {
                    Erros.Add("ContaContab.Validar: ContaContab nao encontrado");
                    return false;
                }
            }
            if (Status == "add")
            {
                DataSet DsContaContabVerifica;
                DsContaContabVerifica = new DataSet();
                // The two string key parts are quoted after TextoSql; EpCodigo is an int and goes
                // in unquoted. Localizar builds the same WHERE text.
                Sql = "SELECT CtCodigo FROM ldp_conta_contab " +
                       " WHERE CtCodigo='" + TextoSql(CtCodigo) + "'" +
                       "    AND ScCodigo='" + TextoSql(ScCodigo) + "'" +
                       "    AND EpCodigo=" + EpCodigo + " ";
                DsContaContabVerifica = dbAcess.execSql(Sql,Banco);
                if (dbAcess.Erros.Count > 0)
                {
                    Erros.AddRange(dbAcess.Erros);
                    return false;
                }
                // Any match counts as a duplicate. Tables[0] is read on the assumption that
                // execSql returns a table whenever it reports no error.
                if(DsContaContabVerifica.Tables[0].Rows.Count > 0)
                {
                    Erros.Add("ContaContab.Validar: ContaContab ja cadastrado");
                    return false;
                }

            }
            return true;
        }
        /// <summary>
        /// Finds the row for the current three-part key and copies its columns into the properties
        /// through CarregaAtributos. A query error and no match both return false, with the reason
        /// in Erro.
        /// </summary>
        public bool Localizar(string Banco)
        {
            // Clear empties the rows of the current set, which the query result on the next
            // assignment then replaces.
            DsContaContab.Clear();
            Erros.Clear();
            Sql = "SELECT * FROM ldp_conta_contab " +
                   " WHERE CtCodigo='" + TextoSql(CtCodigo) + "'" +
                   "    AND ScCodigo='" + TextoSql(ScCodigo) + "'" +
                   "    AND EpCodigo=" + EpCodigo + " ";
            DsContaContab = dbAcess.execSql(Sql,Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("ContaContab.Localizar: " + dbAcess.Erros[0].ToString());
                return false;
            }
            if (!CarregaAtributos())
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Record layout from the offsets: chars 0-7 CtCodigo, 8-15 ScCodigo, 16 EpCodigo (one
        /// character wide), 17-48 Titulo, 49-65 ContaContabil, 66 Estado. Deletes need 17
        /// characters, inserts and updates 67.
        /// </summary>
        public bool IncluiDados(DataRow drDados,string Banco)
        {
            Boolean Encontrado = false;
            #region carregaCampos
            // A short or non-numeric key is added to Erro.
            try
            {
                CtCodigo = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(0,8));
                ScCodigo = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(8,8));
                EpCodigo = Funcoes.getInt(drDados["Dados"].ToString().Substring(16,1));
            }
            catch (Exception Ex)
            {
                Erro.Clear();
                Erro.Add("ContaContab.IncluiDados: " + Ex.Message.ToString());
                return false;
            }

            #endregion
            #region Exclui
            // Only an exact "D" deletes; the three key parts parsed above are all Excluir needs.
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
            // A found row overwrites every property, the key parts included, with stored values.
            // When nothing matches or the query fails, Encontrado stays false and the parsed key
            // is kept for Incluir.
            if (Localizar(Banco))
            {
                Encontrado = true;
            }
            #endregion
            #region carregaCampos
            // Only the data fields are re-read, replacing the stored ones Localizar loaded so that
            // Incluir or Modificar writes the file's values.
            try
            {
                Titulo = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(17,32));
                ContaContabil = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(49,17));
                Estado = Funcoes.getInt(drDados["Dados"].ToString().Substring(66,1));
            }
            catch (Exception Ex)
            {
                // Erro is not cleared here, so messages from a failed Localizar remain ahead of
                // this one.
                Erro.Add("ContaContab.IncluiDados: " + Ex.Message.ToString());
                return false;
            }
            #endregion
            
            #region Insert Update
            // Incluir and Modificar clear Erro before validating, so Localizar's not-found message
            // does not appear in their outcome.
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
        /// Takes only the first row. A missing table or an empty table gives the same not-found
        /// message, appended to Erro.
        /// </summary>
        private bool CarregaAtributos()
        {
            if (DsContaContab.Tables.Count == 0)
            {
                Erros.Add("ContaContab.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
            if (DsContaContab.Tables[0].Rows.Count == 0)
            {
                Erros.Add("ContaContab.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
            try
            {
                CtCodigo = Funcoes.getString(DsContaContab.Tables[0].Rows[0]["CtCodigo"]);
                Titulo = Funcoes.getString(DsContaContab.Tables[0].Rows[0]["Titulo"]);
                ScCodigo = Funcoes.getString(DsContaContab.Tables[0].Rows[0]["ScCodigo"]);
                ContaContabil = Funcoes.getString(DsContaContab.Tables[0].Rows[0]["ContaContabil"]);
                Estado = Funcoes.getInt(DsContaContab.Tables[0].Rows[0]["Estado"]);
                EpCodigo = Funcoes.getInt(DsContaContab.Tables[0].Rows[0]["EpCodigo"]);
            }
            catch (Exception Ex)
            {
                Erros.Add("ContaContab.CarregaAtributos: " + Ex.Message);
                return false;
            }

            return true;
        }
        /// <summary>
        /// Doubles single quotes so values can sit inside quoted SQL, e.g. 1'2 becomes 1''2; a null
        /// stays null and adds nothing when concatenated.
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
