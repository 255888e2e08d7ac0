-- The local database of the lockers, in its plainest form: every table and column that the SQL in
-- 001_CapaDatosLockers and 005_WelneVel reads or writes. Ids are numbered by the database (the
-- INSERTs leave them out), flags are INT (1 = yes), NULL is allowed everywhere.
CREATE TABLE IF NOT EXISTS Actualizaciones (
    Id_Actualizacion INT AUTO_INCREMENT PRIMARY KEY,
    Fecha_Creacion DATETIME NULL,
    Fecha_Procesamiento DATETIME NULL,
    Tabla VARCHAR(50) NULL,
    Proceso VARCHAR(50) NULL,
    Estado VARCHAR(10) NULL,
    Observacion VARCHAR(4000) NULL,
    Id_Entrega INT NULL
);

CREATE TABLE IF NOT EXISTS Entregas (
    Id_Entrega INT AUTO_INCREMENT PRIMARY KEY,
    Estado INT NULL,
    Clave VARCHAR(50) NULL,
    Fecha_Generacion DATETIME NULL,
    Fecha_Retiro DATETIME NULL,
    Fecha_Venc DATETIME NULL,
    Fecha_Anulacion DATETIME NULL,
    Email VARCHAR(255) NULL,
    Id_Box INT NULL,
    Id_Persona INT NULL,
    Id_Unidad_Funcional INT NULL,
    Id_Trans_Rem INT NULL
);

CREATE TABLE IF NOT EXISTS Ubicaciones (
    Id_Ubicacion INT AUTO_INCREMENT PRIMARY KEY,
    Activo INT NULL,
    Fecha_Alta DATETIME NULL,
    Fecha_Baja DATETIME NULL,
    Razon_Social VARCHAR(255) NULL,
    Direccion_Calle VARCHAR(255) NULL,
    Direccion_Nro INT NULL,
    Direccion_CP VARCHAR(20) NULL,
    Localidad_Descrip VARCHAR(255) NULL,
    Provincia_Descrip VARCHAR(255) NULL,
    Pais_Descrip VARCHAR(255) NULL,
    Observacion VARCHAR(4000) NULL,
    Id_Cliente INT NULL
);

CREATE TABLE IF NOT EXISTS Unidad_Funcional (
    Id_Unidad_Funcional INT AUTO_INCREMENT PRIMARY KEY,
    Activo INT NULL,
    Fecha_Alta DATETIME NULL,
    Fecha_Baja DATETIME NULL,
    Razon_Social VARCHAR(255) NULL,
    Email_Web VARCHAR(255) NULL,
    Clave_Web VARCHAR(255) NULL,
    Direccion_Calle VARCHAR(255) NULL,
    Direccion_Nro INT NULL,
    Direccion_CP VARCHAR(20) NULL,
    Observacion VARCHAR(4000) NULL,
    Id_Ubicacion INT NULL,
    Id_Cliente INT NULL
);

CREATE TABLE IF NOT EXISTS Personas (
    Id_Persona INT AUTO_INCREMENT PRIMARY KEY,
    Activo INT NULL,
    Fecha_Alta DATETIME NULL,
    Fecha_Baja DATETIME NULL,
    Apellido VARCHAR(255) NULL,
    Nombre VARCHAR(255) NULL,
    Email_Web VARCHAR(255) NULL,
    Clave_Web VARCHAR(255) NULL,
    Observacion VARCHAR(4000) NULL,
    Id_Unidad_Funcional INT NULL,
    Id_Cliente INT NULL
);

CREATE TABLE IF NOT EXISTS Lockers (
    Id_Locker INT AUTO_INCREMENT PRIMARY KEY,
    Activo INT NULL,
    Fecha_Alta DATETIME NULL,
    Fecha_Baja DATETIME NULL,
    Descripcion VARCHAR(255) NULL,
    Nro_Serie VARCHAR(100) NULL,
    PSerial_Nro INT NULL,
    PSerial_Veloc INT NULL,
    PSerial_Paridad VARCHAR(10) NULL,
    PSerial_BitsDatos INT NULL,
    PSerial_ControlFlujo VARCHAR(20) NULL,
    PSerial_BitsParada INT NULL,
    IP_Local VARCHAR(50) NULL,
    PC_Nombre VARCHAR(100) NULL,
    IP_Publico VARCHAR(50) NULL,
    Host_Publico VARCHAR(255) NULL,
    Observacion VARCHAR(4000) NULL,
    Id_Ubicacion INT NULL,
    Id_Producto VARCHAR(100) NULL
);

CREATE TABLE IF NOT EXISTS Lockers_Modulos (
    Id_Modulo INT AUTO_INCREMENT PRIMARY KEY,
    Nro_Modulo INT NULL,
    Activo INT NULL,
    Descripcion VARCHAR(255) NULL,
    Observacion VARCHAR(4000) NULL,
    Descrip_Corta VARCHAR(50) NULL,
    Cmd_Estado VARCHAR(255) NULL,
    Id_Locker INT NULL,
    Id_Producto VARCHAR(100) NULL
);

CREATE TABLE IF NOT EXISTS Lockers_Modulos_Boxes (
    Id_Box INT AUTO_INCREMENT PRIMARY KEY,
    Bornera_Nro INT NULL,
    Activo INT NULL,
    Descripcion VARCHAR(255) NULL,
    Estado VARCHAR(10) NULL,
    Alto DECIMAL(10,2) NULL,
    Largo DECIMAL(10,2) NULL,
    Ancho DECIMAL(10,2) NULL,
    Descrip_Corta VARCHAR(50) NULL,
    Cmd_Apertura VARCHAR(255) NULL,
    Id_Modulo INT NULL,
    Id_Producto VARCHAR(100) NULL
);
